-- Creates the report database: the tables that the DAOs and reports read and write, the procedure
-- that deletes a collector with all that belongs to it, and the SNMP commands of the collector
-- templates. Run by MakeMSSQLDB through osql, one batch between GO lines.
CREATE TABLE Collector (
	CollectorID bigint IDENTITY(1,1) PRIMARY KEY,
	CollectorGroupID bigint NULL,
	Name varchar(50) NULL,
	DeviceID bigint NULL,
	PortID varchar(50) NULL,
	TimeInterval int NULL,
	StartTime datetime NULL,
	EndTime datetime NULL,
	GetComm varchar(10) NULL,
	IfSetOID int NULL,
	CollectorStatus int NULL,
	CycleAmout bigint NULL
)
GO
CREATE TABLE CollectorGroup (
	CollectorGroupID bigint IDENTITY(1,1) PRIMARY KEY,
	CollectorGroupName varchar(50) NULL,
	DomainID bigint NULL,
	IPAddress varchar(20) NULL,
	Duration bigint NULL,
	IfSave int NULL
)
GO
CREATE TABLE CollectOIDThreshold (
	ID int IDENTITY(1,1) PRIMARY KEY,
	CollectorID bigint NULL,
	OIDID bigint NULL,
	ThresholdValue varchar(10) NULL
)
GO
CREATE TABLE CollectOIDInfomation (
	ID bigint IDENTITY(1,1) PRIMARY KEY,
	OID varchar(50) NULL,
	OIDType int NULL,
	RelateDeviceType varchar(200) NULL,
	Meaning varchar(50) NULL,
	IfDevice int NULL,
	IfPercent int NULL,
	IfPublic int NULL,
	IfAbsolute int NULL
)
GO
CREATE TABLE CollectData (
	ID bigint IDENTITY(1,1) PRIMARY KEY,
	CollectorID bigint NULL,
	CollectDataValue float NULL,
	CollectTime datetime NULL,
	OIDID bigint NULL,
	PortID bigint NULL,
	DeviceID bigint NULL,
	CycleAmout bigint NULL
)
GO
CREATE TABLE Task (
	TaskID bigint IDENTITY(1,1) PRIMARY KEY,
	TaskName varchar(50) NULL,
	TaskType int NULL,
	CollectorGroupID bigint NULL,
	Application varchar(50) NULL,
	ApplicationPath varchar(200) NULL,
	ApplicationPara varchar(200) NULL,
	ScheduleID bigint NULL,
	TaskStartDate datetime NULL,
	TaskEndDate datetime NULL,
	TaskNextRunDate datetime NULL,
	TaskCreateDate datetime NULL,
	TaskStatus int NULL
)
GO
CREATE TABLE Schedule (
	ScheduleID bigint IDENTITY(1,1) PRIMARY KEY,
	ScheduleType int NULL,
	ScheduleName varchar(50) NULL,
	ScheduleInterval bigint NULL,
	ScheduleTime varchar(50) NULL,
	ScheduleStartDate datetime NULL,
	ScheduleEndDate datetime NULL,
	ScheduleCreateDate datetime NULL,
	ValidUnit varchar(50) NULL,
	UnvalidUnit varchar(50) NULL,
	ScheduleStatus int NULL
)
GO
CREATE TABLE SystemEventLog (
	EventID bigint IDENTITY(1,1) PRIMARY KEY,
	EventType int NULL,
	EventSeverity int NULL,
	EventTime datetime NULL,
	EventModule varchar(100) NULL,
	EventDesc varchar(1024) NULL,
	UserName varchar(50) NULL,
	SourceIP varchar(50) NULL,
	Memo1 varchar(50) NULL,
	Memo2 varchar(50) NULL
)
GO
CREATE TABLE DomainRight (
	DomainID bigint IDENTITY(1,1) PRIMARY KEY,
	DomainName varchar(20) NULL,
	Comment1 varchar(20) NULL,
	Comment2 varchar(20) NULL
)
GO
CREATE TABLE Device (
	DeviceID bigint IDENTITY(1,1) PRIMARY KEY,
	SubmapID bigint NULL,
	DeviceName varchar(30) NULL,
	TypeName varchar(50) NULL,
	IntfCount int NULL,
	GetComm varchar(20) NULL,
	SetComm varchar(20) NULL,
	TrapComm varchar(20) NULL,
	Description varchar(60) NULL,
	State smallint NULL,
	UpPortNum varchar(10) NULL,
	Property smallint NULL,
	RectLeft int NULL,
	RectTop int NULL,
	RectWidth int NULL,
	RectHeight int NULL,
	PortNum int NULL,
	Safeguard int NULL
)
GO
CREATE TABLE Submap (
	SubmapID bigint IDENTITY(1,1) PRIMARY KEY,
	Parentmapid bigint NULL,
	ZoneID bigint NULL,
	SubmapName varchar(50) NULL,
	DeviceCount int NULL,
	LinkCount int NULL,
	BackgroundFile varchar(255) NULL,
	SubmapType varchar(50) NULL,
	GatewayIP varchar(20) NULL,
	SubnetMask varchar(50) NULL,
	SubmapColor bigint NULL,
	DomainID bigint NULL
)
GO
CREATE TABLE Interface1 (
	InterfaceID bigint IDENTITY(1,1) PRIMARY KEY,
	Portid varchar(23) NULL,
	DeviceID bigint NULL,
	IPAddr varchar(20) NULL,
	IntfType int NULL,
	SubnetMask varchar(15) NULL,
	State smallint NULL,
	Comment varchar(20) NULL
)
GO
CREATE TABLE Resource1 (
	ResID bigint IDENTITY(1,1) PRIMARY KEY,
	DeviceID bigint NULL,
	Firmware varchar(50) NULL,
	ResNum int NULL
)
GO
CREATE PROCEDURE s_Collector_DeleteCollectorByID
	@CollectorID bigint
AS
declare @CollectorGroupID bigint;
declare @TaskID bigint;
select @CollectorGroupID = CollectorGroupID from Collector where CollectorID = @CollectorID;
delete from CollectData where CollectorID = @CollectorID;
delete from CollectOIDThreshold where CollectorID = @CollectorID;
select @TaskID = min(a.TaskID) from Task a, Schedule b where a.ScheduleID = b.ScheduleID and a.CollectorGroupID = @CollectorGroupID;
delete from Schedule where ScheduleID = (select ScheduleID from Task where TaskID = @TaskID);
delete from Task where TaskID = @TaskID;
delete from Collector where CollectorID = @CollectorID;
delete from CollectorGroup where CollectorGroupID = @CollectorGroupID;
GO
-- SNMP GET commands of the collector templates: OIDType 1, Meaning the template's module name.
-- The OIDs come from UCD-SNMP-MIB (load averages, raw user CPU, memory), HOST-RESOURCES-MIB and IF-MIB
-- (octet counters, to which PortUtilization appends the port).
INSERT INTO CollectOIDInfomation (OID, OIDType, RelateDeviceType, Meaning, IfDevice, IfPercent, IfPublic, IfAbsolute) VALUES ('1.3.6.1.4.1.2021.10.1.5.1', 1, 'DGS34,DGS36,DGS3100', 'CPUUtilization', 1, 1, 1, 0);
INSERT INTO CollectOIDInfomation (OID, OIDType, RelateDeviceType, Meaning, IfDevice, IfPercent, IfPublic, IfAbsolute) VALUES ('1.3.6.1.4.1.2021.10.1.5.2', 1, 'DGS34,DGS36,DGS3100', 'CPUUtilization', 1, 1, 1, 0);
INSERT INTO CollectOIDInfomation (OID, OIDType, RelateDeviceType, Meaning, IfDevice, IfPercent, IfPublic, IfAbsolute) VALUES ('1.3.6.1.4.1.2021.11.50.0', 1, 'DGS34,DGS36,DGS3100', 'CPUUtilization', 1, 1, 1, 0);
INSERT INTO CollectOIDInfomation (OID, OIDType, RelateDeviceType, Meaning, IfDevice, IfPercent, IfPublic, IfAbsolute) VALUES ('1.3.6.1.2.1.25.2.2.0', 1, 'DGS34,DGS36,DGS3100', 'MemoryUtilization', 1, 0, 1, 1);
INSERT INTO CollectOIDInfomation (OID, OIDType, RelateDeviceType, Meaning, IfDevice, IfPercent, IfPublic, IfAbsolute) VALUES ('1.3.6.1.4.1.2021.4.5.0', 1, 'DGS34,DGS36,DGS3100', 'MemoryUtilization', 1, 0, 1, 1);
INSERT INTO CollectOIDInfomation (OID, OIDType, RelateDeviceType, Meaning, IfDevice, IfPercent, IfPublic, IfAbsolute) VALUES ('1.3.6.1.4.1.2021.4.6.0', 1, 'DGS34,DGS36,DGS3100', 'MemoryUtilization', 1, 0, 1, 1);
INSERT INTO CollectOIDInfomation (OID, OIDType, RelateDeviceType, Meaning, IfDevice, IfPercent, IfPublic, IfAbsolute) VALUES ('1.3.6.1.2.1.2.2.1.10', 1, 'DGS34,DGS36,DGS3100', 'PortUtilization', 0, 0, 1, 1);
INSERT INTO CollectOIDInfomation (OID, OIDType, RelateDeviceType, Meaning, IfDevice, IfPercent, IfPublic, IfAbsolute) VALUES ('1.3.6.1.2.1.2.2.1.16', 1, 'DGS34,DGS36,DGS3100', 'PortUtilization', 0, 0, 1, 1);
GO
