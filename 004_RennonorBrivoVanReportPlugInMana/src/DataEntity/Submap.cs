/*
 * Holds one Submap record as a serializable entity, with a get/set property for each of its twelve
 * fields. A second constructor fills all fields in declaration order. String getters never return
 * null: they return String.Empty for a null field and otherwise the trimmed value, while the
 * stored field keeps exactly what was set. With the parameterless constructor, numeric fields
 * start at 0.
 */
using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
	#region CreateByCodeSmith
	/// <summary>
	/// Submap:实体类
	/// </summary>
	[Serializable]
	public class Submap
	{
		/// <summary>
		/// Leaves every field at its default: 0 for the numbers and null for the strings, which the
		/// string getters report as empty.
		/// </summary>
		public Submap()
		{}
		#region Model

		private long _SubmapID;
		private long _Parentmapid;
		private long _ZoneID;
		private string _SubmapName;
		private int _DeviceCount;
		private int _LinkCount;
		private string _BackgroundFile;
		private string _SubmapType;
		private string _GatewayIP;
		private string _SubnetMask;
		private long _SubmapColor;
        private long _DomainID;

        /// <summary>
        /// Arguments map one to one onto fields in declaration order. Neighbours often share a
        /// type, for example SubmapID, Parentmapid and ZoneID are all long, and GatewayIP and
        /// SubnetMask are both string, so a swapped pair compiles without warning.
        /// </summary>
        public Submap(long SubmapID, long Parentmapid, long ZoneID, string SubmapName, int DeviceCount, int LinkCount, string BackgroundFile, string SubmapType, string GatewayIP, string SubnetMask, long SubmapColor, long DomainID)
        {
            this._SubmapID = SubmapID;
            this._Parentmapid = Parentmapid;
            this._ZoneID = ZoneID;
            this._SubmapName = SubmapName;
            this._DeviceCount = DeviceCount;
            this._LinkCount = LinkCount;
            this._BackgroundFile = BackgroundFile;
            this._SubmapType = SubmapType;
            this._GatewayIP = GatewayIP;
            this._SubnetMask = SubnetMask;
            this._SubmapColor = SubmapColor;
            this._DomainID = DomainID;
        }
        /// <summary>
        /// 子网ID
        /// </summary>
        public long SubmapID
        {
            set { _SubmapID = value; }
            get { return _SubmapID; }
        }
        /// <summary>
        /// 父网ID
        /// </summary>
        public long Parentmapid
        {
            set { _Parentmapid = value; }
            get { return _Parentmapid; }
        }
        /// <summary>
        /// 区域ID
        /// </summary>
        public long ZoneID
        {
            set { _ZoneID = value; }
            get { return _ZoneID; }
        }
        /// <summary>
        /// 子网名称
        /// </summary>
        public string SubmapName
        {
            set { _SubmapName = value; }
            // Example: setting "  Core  " stores the padded text but reads back as "Core", and
            // setting null reads back as "".
            get { return _SubmapName == null ? String.Empty : _SubmapName.Trim(); }
        }
        /// <summary>
        /// 子网设备数
        /// </summary>
        public int DeviceCount
        {
            set { _DeviceCount = value; }
            get { return _DeviceCount; }
        }
        /// <summary>
        /// 子网链路数
        /// </summary>
        public int LinkCount
        {
            set { _LinkCount = value; }
            get { return _LinkCount; }
        }
        /// <summary>
        /// 拓扑背景图片URL
        /// </summary>
        public string BackgroundFile
        {
            set { _BackgroundFile = value; }
            get { return _BackgroundFile == null ? String.Empty : _BackgroundFile.Trim(); }
        }
        /// <summary>
        /// 子网类型如(s 交换子网，r 路由子网，v 虚拟子网，a 自动等)
        /// </summary>
        public string SubmapType
        {
            set { _SubmapType = value; }
            // Because of the trim, a value stored as "s " reads back as "s" and compares equal to
            // the one-letter code.
            get { return _SubmapType == null ? String.Empty : _SubmapType.Trim(); }
        }
        /// <summary>
        /// 网关IP地址
        /// </summary>
        public string GatewayIP
        {
            set { _GatewayIP = value; }
            // Trimmed like the other strings; no address format is checked here.
            get { return _GatewayIP == null ? String.Empty : _GatewayIP.Trim(); }
        }
        /// <summary>
        /// 子网掩码
        /// </summary>
        public string SubnetMask
        {
            set { _SubnetMask = value; }
            // Same null-to-empty and trim rule as GatewayIP; the mask text is not validated.
            get { return _SubnetMask == null ? String.Empty : _SubnetMask.Trim(); }
        }
        /// <summary>
        /// 子网背景颜色
        /// </summary>
        public long SubmapColor
        {
            set { _SubmapColor = value; }
            get { return _SubmapColor; }
        }
        /// <summary>
        /// 域ID
        /// </summary>
        public long DomainID
        {
            set { _DomainID = value; }
            get { return _DomainID; }
        }
		#endregion Model

	}
	#endregion
}
