/*
 * Serializable holder for a timed schedule: its ID, name, type, interval or time of day, valid
 * date range, creation date, valid and invalid weekdays, and status. The properties only store and
 * return values. The string getters return an empty string for null and trim whitespace, and no
 * setter checks its value.
 */
using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
	/// <summary>
	///定时计划类
	/// </summary>
	[Serializable]
	public class Schedule
	{
		/// <summary>
		/// 定时计划ID
		/// </summary>
		private long _ScheduleID;
		/// <summary>
		/// 定时类型(1.按间隔执行，2.按具体时间执行)
		/// </summary>
		private int _ScheduleType;
		/// <summary>
		/// 定时名称
		/// </summary>
		private string _ScheduleName;
		/// <summary>
		/// 间隔(单位为分钟)
		/// </summary>
		private long _ScheduleInterval;
		/// <summary>
		/// 时间(按具体时间执行情况下使用)
		/// </summary>
		private string _ScheduleTime;
		/// <summary>
		/// 有效开始时间
		/// </summary>
		private DateTime _ScheduleStartDate;
		/// <summary>
		/// 有效结束时间
		/// </summary>
		private DateTime _ScheduleEndDate;
		/// <summary>
		/// 定时创建时间
		/// </summary>
		private DateTime _ScheduleCreateDate;
		/// <summary>
		/// 定时执行的有效星期
		/// </summary>
		private string _ValidUnit;
		/// <summary>
		/// 定时执行的无效星期
		/// </summary>
		private string _UnvalidUnit;
		/// <summary>
		/// 定时状态(1利用 2禁用)
		/// </summary>
		private int _ScheduleStatus;
		/// <summary>
		/// The default constructor leaves the numbers at 0, which is neither of the documented type
		/// or status codes, and leaves the dates at DateTime.MinValue.
		/// </summary>
		public Schedule()
		{
		}
		/// <summary>
		/// Schedule
		/// </summary>
		public Schedule(long ScheduleID,int ScheduleType,string ScheduleName,long ScheduleInterval,string ScheduleTime,DateTime ScheduleStartDate,DateTime ScheduleEndDate,DateTime ScheduleCreateDate,string ValidUnit,string UnvalidUnit,int ScheduleStatus)
		{
			_ScheduleID=ScheduleID;
			_ScheduleType=ScheduleType;
			_ScheduleName=ScheduleName;
			_ScheduleInterval=ScheduleInterval;
			_ScheduleTime=ScheduleTime;
			_ScheduleStartDate=ScheduleStartDate;
			_ScheduleEndDate=ScheduleEndDate;
			_ScheduleCreateDate=ScheduleCreateDate;
			_ValidUnit=ValidUnit;
			_UnvalidUnit=UnvalidUnit;
			_ScheduleStatus=ScheduleStatus;
		}
		/// <summary>
		/// 定时计划ID
		/// </summary>
		public long ScheduleID
		{
			set{ _ScheduleID=value;}
			get{return _ScheduleID;}
		}
		/// <summary>
		/// 定时类型(1.按间隔执行，2.按具体时间执行)
		/// </summary>
		public int ScheduleType
		{
			set{ _ScheduleType=value;}
			get{return _ScheduleType;}
		}
		/// <summary>
		/// 定时名称
		/// </summary>
		public string ScheduleName
		{
			set{ _ScheduleName=value;}
			// Reads never return null: a null name reads as an empty string, and " Daily " reads
			// back as "Daily".
			get{return _ScheduleName==null?string.Empty:_ScheduleName.Trim();}
		}
		/// <summary>
		/// 间隔(单位为分钟)
		/// </summary>
		public long ScheduleInterval
		{
			// Any long is accepted, including zero or negative values; by the field's own comment
			// the unit is minutes, so 60 means one hour.
			set{ _ScheduleInterval=value;}
			get{return _ScheduleInterval;}
		}
		/// <summary>
		/// 时间(按具体时间执行情况下使用)
		/// </summary>
		public string ScheduleTime
		{
			// Stored as free text; this class neither parses nor checks the time format.
			set{ _ScheduleTime=value;}
			get{return _ScheduleTime==null?string.Empty:_ScheduleTime.Trim();}
		}
		/// <summary>
		/// 有效开始时间
		/// </summary>
		public DateTime ScheduleStartDate
		{
			// Nothing here checks that the start date comes before the end date.
			set{ _ScheduleStartDate=value;}
			get{return _ScheduleStartDate;}
		}
		/// <summary>
		/// 有效结束时间
		/// </summary>
		public DateTime ScheduleEndDate
		{
			set{ _ScheduleEndDate=value;}
			get{return _ScheduleEndDate;}
		}
		/// <summary>
		/// 定时创建时间
		/// </summary>
		public DateTime ScheduleCreateDate
		{
			set{ _ScheduleCreateDate=value;}
			get{return _ScheduleCreateDate;}
		}
		/// <summary>
		/// 定时执行的有效星期
		/// </summary>
		public string ValidUnit
		{
			// The weekday lists are plain strings; their format is left to whatever code reads
			// them.
			set{ _ValidUnit=value;}
			get{return _ValidUnit==null?string.Empty:_ValidUnit.Trim();}
		}
		/// <summary>
		/// 定时执行的无效星期
		/// </summary>
		public string UnvalidUnit
		{
			set{ _UnvalidUnit=value;}
			get{return _UnvalidUnit==null?string.Empty:_UnvalidUnit.Trim();}
		}
		/// <summary>
		/// 定时状态(1利用 2禁用)
		/// </summary>
		public int ScheduleStatus
		{
			// Any int is accepted, not only the documented 1 and 2.
			set{ _ScheduleStatus=value;}
			get{return _ScheduleStatus;}
		}
	}
}
