/*
 * Holds one CollectData row as a serializable object with one settable property per column.
 * CollectDataMSSQLDAO fills it field by field when reading a row, and reads it back when inserting
 * or updating. After an insert, that DAO writes the database-assigned ID back into the same
 * object.
 */
using System;
namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
	/// <summary>
	/// CollectData:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class CollectData
	{
		public CollectData()
		{}
		/// <summary>
		/// Copies each argument into its field unchanged and checks nothing; an ID passed here is
		/// overwritten when the object later goes through Add.
		/// </summary>
		public CollectData(long ID, long CollectorID, double CollectDataValue, DateTime CollectTime, long OIDID, long PortID, long DeviceID, long CycleAmout)
		{
			_ID=ID;
			_CollectorID=CollectorID;
			_CollectDataValue=CollectDataValue;
			_CollectTime=CollectTime;
			_OIDID=OIDID;
			_PortID=PortID;
			_DeviceID=DeviceID;
			_CycleAmout=CycleAmout;
		}
		#region Model
		private long _ID;
		private long _CollectorID;
		private double _CollectDataValue;
		/// <summary>
		/// DateTime.MinValue stands for a missing time: the DAO writes it as SQL NULL and turns a
		/// NULL it reads back into MinValue.
		/// </summary>
		private DateTime _CollectTime;
		private long _OIDID;
		private long _PortID;
		private long _DeviceID;
		private long _CycleAmout;
		public long ID
		{
			set{ _ID=value;}
			get{return _ID;}
		}
		public long CollectorID
		{
			set{ _CollectorID=value;}
			get{return _CollectorID;}
		}
		public double CollectDataValue
		{
			set{ _CollectDataValue=value;}
			get{return _CollectDataValue;}
		}
		public DateTime CollectTime
		{
			set{ _CollectTime=value;}
			get{return _CollectTime;}
		}
		public long OIDID
		{
			set{ _OIDID=value;}
			get{return _OIDID;}
		}
		public long PortID
		{
			set{ _PortID=value;}
			get{return _PortID;}
		}
		public long DeviceID
		{
			set{ _DeviceID=value;}
			get{return _DeviceID;}
		}
		public long CycleAmout
		{
			set{ _CycleAmout=value;}
			get{return _CycleAmout;}
		}
		#endregion Model

	}
}
