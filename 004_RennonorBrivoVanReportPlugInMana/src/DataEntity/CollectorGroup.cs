/*
 * Holds one collector group's values as a serializable data object, filled either through the
 * properties one by one or all at once by the six-argument constructor. The string properties
 * clean up what they return but store whatever is assigned.
 */
using System;
namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
    /// <summary>
    /// 实体类CollectorGroup 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class CollectorGroup
    {
        #region Model
        private long _CollectorGroupID;
        private string _CollectorGroupName;
        private long _DomainID;
        private string _IPAddress;
        private long _Duration;
        private int _IfSave;
        /// <summary>
        /// 添加默认构造函数
        /// </summary>
        public CollectorGroup()
        { }

        /// <summary>
        /// 添加带参数的构造函数
        /// </summary>
        public CollectorGroup(long CollectorGroupID, string CollectorGroupName, long DomainID, string IPAddress, long Duration, int IfSave)
        {
            // Values are stored as given, so null or padded strings stay raw and are only cleaned
            // when read through the properties.
            this._CollectorGroupID = CollectorGroupID;
            this._CollectorGroupName = CollectorGroupName;
            this._DomainID = DomainID;
            this._IPAddress = IPAddress;
            this._Duration = Duration;
            this._IfSave = IfSave;
        }
        public long CollectorGroupID
        {
            set { _CollectorGroupID = value; }
            get { return _CollectorGroupID; }
        }
        public string CollectorGroupName
        {
            set { _CollectorGroupName = value; }
            // Reading this property never yields null: a null name reads as string.Empty, and "
            // Group A " reads as "Group A", while the field keeps the untrimmed value.
            get { return _CollectorGroupName == null ? string.Empty : _CollectorGroupName.Trim(); }
        }
        public long DomainID
        {
            set { _DomainID = value; }
            get { return _DomainID; }
        }
        public string IPAddress
        {
            set { _IPAddress = value; }
            // Follows the same rule as CollectorGroupName: null reads as empty, and surrounding
            // whitespace is dropped only on read.
            get { return _IPAddress == null ? string.Empty : _IPAddress.Trim(); }
        }
        public long Duration
        {
            set { _Duration = value; }
            get { return _Duration; }
        }
        public int IfSave
        {
            set { _IfSave = value; }
            get { return _IfSave; }
        }
        #endregion Model
    }
}
