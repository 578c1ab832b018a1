/*
 * Carries one task record: its name and type, the collector group, the Application,
 * ApplicationPath and ApplicationPara strings, the schedule ID, start, end, next-run and creation
 * dates, and the status. The constructor and the setters store values untouched. Only the four
 * string getters reshape them: they turn null into string.Empty and trim surrounding whitespace,
 * so those properties never return null.
 */
using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
    /// <summary>
    /// Task:实体类
    /// </summary>
    [Serializable]
    public class Task
    {
        public Task()
        { }

        /// <summary>
        /// Assigns every argument straight to its backing field. The strings are stored as given,
        /// padding and nulls included, so normalization happens later in the getters.
        /// </summary>
        public Task(long TaskID, string TaskName, int TaskType, long CollectorGroupID, string Application, string ApplicationPath, string ApplicationPara, long ScheduleID, DateTime TaskStartDate, DateTime TaskEndDate, DateTime TaskNextRunDate, DateTime TaskCreateDate, int TaskStatus)
        {
            _TaskID = TaskID;
            _TaskName = TaskName;
            _TaskType = TaskType;
            _CollectorGroupID = CollectorGroupID;
            _Application = Application;
            _ApplicationPath = ApplicationPath;
            _ApplicationPara = ApplicationPara;
            _ScheduleID = ScheduleID;
            _TaskStartDate = TaskStartDate;
            _TaskEndDate = TaskEndDate;
            _TaskNextRunDate = TaskNextRunDate;
            _TaskCreateDate = TaskCreateDate;
            _TaskStatus = TaskStatus;
        }

        #region Model

        private long _TaskID;
        /// <summary>
        /// String fields may hold null or padded text; read them through the properties to get the
        /// normalized value.
        /// </summary>
        private string _TaskName;
        private int _TaskType;
        private long _CollectorGroupID;
        private string _Application;
        private string _ApplicationPath;
        private string _ApplicationPara;
        private long _ScheduleID;
        /// <summary>
        /// Date fields left unset by the parameterless constructor hold DateTime.MinValue, the
        /// default for DateTime.
        /// </summary>
        private DateTime _TaskStartDate;
        private DateTime _TaskEndDate;
        private DateTime _TaskNextRunDate;
        private DateTime _TaskCreateDate;
        private int _TaskStatus;
        public long TaskID
        {
            set { _TaskID = value; }
            get { return _TaskID; }
        }
        public string TaskName
        {
            set { _TaskName = value; }
            // Returns string.Empty when the field is null, otherwise a trimmed copy. For example,
            // "  Daily " reads back as "Daily", while the field itself keeps the padding.
            get { return _TaskName == null ? string.Empty : _TaskName.Trim(); ; }
        }
        public int TaskType
        {
            set { _TaskType = value; }
            get { return _TaskType; }
        }
        public long CollectorGroupID
        {
            set { _CollectorGroupID = value; }
            get { return _CollectorGroupID; }
        }
        public string Application
        {
            set { _Application = value; }
            // Same rule as TaskName: null reads as empty and padded text reads as trimmed;
            // ApplicationPath and ApplicationPara below follow it too.
            get { return _Application == null ? string.Empty : _Application.Trim(); }
        }
        public string ApplicationPath
        {
            set { _ApplicationPath = value; }
            get { return _ApplicationPath == null ? string.Empty : _ApplicationPath.Trim(); }
        }
        public string ApplicationPara
        {
            set { _ApplicationPara = value; }
            get { return _ApplicationPara == null ? string.Empty : _ApplicationPara.Trim(); }
        }
        public long ScheduleID
        {
            set { _ScheduleID = value; }
            get { return _ScheduleID; }
        }
        public DateTime TaskStartDate
        {
            set { _TaskStartDate = value; }
            get { return _TaskStartDate; }
        }
        public DateTime TaskEndDate
        {
            set { _TaskEndDate = value; }
            get { return _TaskEndDate; }
        }
        public DateTime TaskNextRunDate
        {
            set { _TaskNextRunDate = value; }
            get { return _TaskNextRunDate; }
        }
        public DateTime TaskCreateDate
        {
            set { _TaskCreateDate = value; }
            get { return _TaskCreateDate; }
        }
        public int TaskStatus
        {
            set { _TaskStatus = value; }
            get { return _TaskStatus; }
        }
        #endregion Model

    }
}
