/*
 * Holds one threshold record linking a collector ID and an OID ID to a threshold value, built
 * either empty with fields set later or in one step through the four-argument constructor.
 */
using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
	/// <summary>
	/// 性能指标设备阈值 实体层
	/// </summary>
	[Serializable]
	public class CollectOIDThreshold
	{
		#region 公共变量

		private int _ID;
		private long _CollectorID;
		private long _OIDID;
		private string _ThresholdValue;

		#endregion

		#region 构造方法

		public CollectOIDThreshold(){}

		public CollectOIDThreshold(
			int ID,
			long CollectorID,
			long OIDID,
			string ThresholdValue
		)
		{
			this._ID = ID;
			this._CollectorID = CollectorID;
			this._OIDID = OIDID;
			this._ThresholdValue = ThresholdValue;
		}

		#endregion

		#region 公共属性

		/// <summary>
		/// 编号
		/// </summary>
		public int ID
		{
			get{return this._ID;}
			set{this._ID = value;}
		}

		/// <summary>
		/// 收集器组编号
		/// </summary>
		public long CollectorID
		{
			get{return this._CollectorID;}
			set{this._CollectorID = value;}
		}

		/// <summary>
		/// 性能指标编号
		/// </summary>
		public long OIDID
		{
			get{return this._OIDID;}
			set{this._OIDID = value;}
		}

		/// <summary>
		/// 性能指标阈值
		/// </summary>
		public string ThresholdValue
		{
			// Reads never return null: a null value reads as an empty string and others are
			// trimmed, e.g. "  80 " reads as "80", while the setter keeps the raw text.
			get{return this._ThresholdValue != null?this._ThresholdValue.Trim():string.Empty;}
			set{this._ThresholdValue = value;}
		}

		#endregion

	}
}
