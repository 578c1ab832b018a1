/*
 * Holds one row of the Interface1 table as a serializable entity, with one private field per
 * column. Setters store values unchanged. Every string getter turns null into an empty string and
 * trims surrounding spaces, so code that reads values back, such as the SQL DAO building its
 * parameters, never sees null or padded text.
 */
using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
	/// <summary>
	/// Interface1 数据实体类
	/// </summary>
	[Serializable]
	public class Interface1
	{
		#region 构造函数
        public Interface1()
		{}
        /// <summary>
        /// Assigns the fields directly, so the null-to-empty and trimming rules apply when the
        /// values are read, not here.
        /// </summary>
        public Interface1(Int64 InterfaceID,string Portid,Int64 DeviceID,string IPAddr,Int32 IntfType,string SubnetMask,Int16 State,string Comment)
		{
            this._InterfaceID = InterfaceID;
            this._Portid = Portid;
            this._DeviceID = DeviceID;
            this._IPAddr = IPAddr;
            this._IntfType = IntfType;
            this._SubnetMask = SubnetMask;
            this._State = State;
            this._Comment = Comment;
		}
		#endregion

		#region 共有属性

        public Int64 InterfaceID
		{
            set { this._InterfaceID = value; }
            get { return _InterfaceID; }
		}

        public string Portid
		{
            set { this._Portid = value; }
            // For example, a stored " P1 " reads back as "P1", and null reads back as an empty
            // string.
            get { return _Portid == null ? string.Empty : _Portid.Trim(); }
		}

        public Int64 DeviceID
		{
            set { this._DeviceID = value; }
            get { return _DeviceID; }
		}

        public string IPAddr
		{
            set { this._IPAddr = value; }
            get { return _IPAddr == null ? string.Empty : _IPAddr.Trim(); }
		}

        public Int32 IntfType
		{
            set { this._IntfType = value; }
            get { return _IntfType; }
		}

        public string SubnetMask
		{
            set { this._SubnetMask = value; }
            get { return _SubnetMask == null ? string.Empty : _SubnetMask.Trim(); }
		}

        public Int16 State
		{
            set { this._State = value; }
            get { return _State; }
		}

        public string Comment
		{
            set { this._Comment = value; }
            get { return _Comment == null ? string.Empty : _Comment.Trim(); }
		}

		#endregion

		#region 私有变量

        private Int64 _InterfaceID;
        private string _Portid;
        private Int64 _DeviceID;
        private string _IPAddr;
        private Int32 _IntfType;
        private string _SubnetMask;
        private Int16 _State;
        private string _Comment;
		#endregion

	}
}
