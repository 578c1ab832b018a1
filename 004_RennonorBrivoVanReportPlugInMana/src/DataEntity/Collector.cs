/*
 * Holds one collector record as a serializable data object: the constructor fills every field at
 * once, and each property reads or writes one private field. The string properties never return
 * null. A null field reads as an empty string and any other value comes back trimmed, while the
 * stored field keeps exactly what was set.
 */
using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
    /// <summary>
    /// Field-based serialization such as BinaryFormatter writes the private fields, so strings are
    /// kept there untrimmed and possibly null.
    /// </summary>
    [Serializable]
    public class Collector
    {
        #region Model
        private long _CollectorID;
        private long _CollectorGroupID;
        private string _Name;
        private long _DeviceID;
        private string _PortID;
        private int _TimeInterval;
        private DateTime _StartTime;
        private DateTime _EndTime;
        private string _GetComm;
        private int _IfSetOID;
        private int _CollectorStatus;
        private long _CycleAmout;
        /// <summary>
        /// Leaves every field at its default: 0 for numbers, null for strings (read back as empty)
        /// and DateTime.MinValue for StartTime and EndTime.
        /// </summary>
        public Collector()
        { }
        /// <summary>
        /// Copies each argument into its field unchanged, so strings are not trimmed here; trimming
        /// happens only when a property is read.
        /// </summary>
        public Collector(long CollectorID, long CollectorGroupID, string Name, long DeviceID, string PortID, int TimeInterval, DateTime StartTime, DateTime EndTime, string GetComm, int IfSetOID, int CollectorStatus, long CycleAmout)
        {
            this._CollectorID = CollectorID;
            this._CollectorGroupID = CollectorGroupID;
            this._Name = Name;
            this._DeviceID = DeviceID;
            this._PortID = PortID;
            this._TimeInterval = TimeInterval;
            this._StartTime = StartTime;
            this._EndTime = EndTime;
            this._GetComm = GetComm;
            this._IfSetOID = IfSetOID;
            this._CollectorStatus = CollectorStatus;
            this._CycleAmout = CycleAmout;
        }

        public long CollectorID
        {
            set { _CollectorID = value; }
            get { return _CollectorID; }
        }
        public long CollectorGroupID
        {
            set { _CollectorGroupID = value; }
            get { return _CollectorGroupID; }
        }
        public string Name
        {
            set { _Name = value; }
            // Trims on every read, so setting Name to "  abc " stores the padded text but returns
            // "abc"; comparisons should go through the property, not the field.
            get { return (_Name == null) ? "" : _Name.Trim(); }
        }
        public long DeviceID
        {
            set { _DeviceID = value; }
            get { return _DeviceID; }
        }
        public string PortID
        {
            set { _PortID = value; }
            get { return (_PortID == null) ? "" : _PortID.Trim(); }
        }
        public int TimeInterval
        {
            set { _TimeInterval = value; }
            get { return _TimeInterval; }
        }
        public DateTime StartTime
        {
            set { _StartTime = value; }
            get { return _StartTime; }
        }
        public DateTime EndTime
        {
            set { _EndTime = value; }
            get { return _EndTime; }
        }
        public string GetComm
        {
            set { _GetComm = value; }
            get { return (_GetComm == null) ? "" : _GetComm.Trim(); }
        }
        public int IfSetOID
        {
            set { _IfSetOID = value; }
            get { return _IfSetOID; }
        }
        public int CollectorStatus
        {
            set { _CollectorStatus = value; }
            get { return _CollectorStatus; }
        }
        public long CycleAmout
        {
            set { _CycleAmout = value; }
            get { return _CycleAmout; }
        }
        #endregion Model

       
    }
}
