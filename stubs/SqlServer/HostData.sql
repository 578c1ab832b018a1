-- Example of the data that the network-management host keeps in the same database: a root map with
-- a submap below it, two devices (a DGS-3426 switch and a DGS-3627) and their interfaces, here
-- answered by snmpd on this machine. Load it with: osql /S127.0.0.1 /dDvision3 -Udvision -Psecret /i HostData.sql
INSERT INTO Submap (Parentmapid, ZoneID, SubmapName, DeviceCount, LinkCount, BackgroundFile, SubmapType, GatewayIP, SubnetMask, SubmapColor, DomainID) VALUES (0, 0, 'Root', 0, 0, '', 'submap', '', '', 0, 0);
INSERT INTO Submap (Parentmapid, ZoneID, SubmapName, DeviceCount, LinkCount, BackgroundFile, SubmapType, GatewayIP, SubnetMask, SubmapColor, DomainID) VALUES (1, 0, 'Head office', 2, 0, '', 'submap', '127.0.0.1', '255.0.0.0', 0, 0);
INSERT INTO Device (SubmapID, DeviceName, TypeName, IntfCount, GetComm, SetComm, TrapComm, Description, State, UpPortNum, Property, RectLeft, RectTop, RectWidth, RectHeight, PortNum, Safeguard) VALUES (2, 'core-switch', 'DGS-3426', 1, 'public', 'private', 'public', 'Core switch', 1, '1', 0, 10, 10, 32, 32, 26, 0);
INSERT INTO Device (SubmapID, DeviceName, TypeName, IntfCount, GetComm, SetComm, TrapComm, Description, State, UpPortNum, Property, RectLeft, RectTop, RectWidth, RectHeight, PortNum, Safeguard) VALUES (2, 'edge-switch', 'DGS-3627', 1, 'public', 'private', 'public', 'Edge switch', 1, '1', 0, 60, 10, 32, 32, 27, 0);
INSERT INTO Interface1 (Portid, DeviceID, IPAddr, IntfType, SubnetMask, State, Comment) VALUES ('1', 1, '127.0.0.1', 6, '255.0.0.0', 1, 'loopback');
INSERT INTO Interface1 (Portid, DeviceID, IPAddr, IntfType, SubnetMask, State, Comment) VALUES ('1', 2, '127.0.0.2', 6, '255.0.0.0', 1, 'loopback');
INSERT INTO Resource1 (DeviceID, Firmware, ResNum) VALUES (1, 'Build 2.60.B15', 1);
INSERT INTO Resource1 (DeviceID, Firmware, ResNum) VALUES (2, 'Build 2.70.B05', 2);
GO
