/*
 * Carries one system event log entry as a serializable data object, filled either property by
 * property or all at once through the constructor. Every string property returns an empty string
 * for null and a trimmed copy otherwise; numeric and DateTime properties pass their fields through
 * unchanged.
 */
using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
    [Serializable]
	public class SystemEventLog
	{
		#region Model
		private long _EventID;
		private int _EventType;
		private int _EventSeverity;
		private DateTime _EventTime;
		private string _EventModule;
		private string _EventDesc;
		private string _UserName;
		private string _SourceIP;
		private string _Memo1;
		private string _Memo2;
		/// <summary>
		/// EventTime stays DateTime.MinValue and the numeric fields stay 0 until they are set.
		/// </summary>
		public SystemEventLog()
		{}
		/// <summary>
		/// Stores the arguments as given, and null strings are accepted.
		/// </summary>
		public SystemEventLog(long EventID ,int EventType ,int EventSeverity ,DateTime EventTime ,string EventModule ,string EventDesc ,string UserName ,string SourceIP ,string Memo1 ,string Memo2)
		{
			this._EventID = EventID;
			this._EventType = EventType;
			this._EventSeverity = EventSeverity;
			this._EventTime = EventTime;
			this._EventModule = EventModule;
			this._EventDesc = EventDesc;
			this._UserName = UserName;
			this._SourceIP = SourceIP;
			this._Memo1 = Memo1;
			this._Memo2 = Memo2;
		}

		public long EventID
		{
			set{ _EventID=value;}
			get{return _EventID;}
		}
		public int EventType
		{
			set{ _EventType=value;}
			get{return _EventType;}
		}
		public int EventSeverity
		{
			set{ _EventSeverity=value;}
			get{return _EventSeverity;}
		}
		public DateTime EventTime
		{
			set{ _EventTime=value;}
			get{return _EventTime;}
		}
		public string EventModule
		{
			set{ _EventModule=value;}
			// Like the other string getters, a value set to " " reads back as "", exactly as null
			// does, so callers cannot tell a blank value from a missing one.
			get{return (_EventModule==null)?"":_EventModule.Trim();}
		}
		public string EventDesc
		{
			set{ _EventDesc=value;}
			get{return (_EventDesc==null)?"":_EventDesc.Trim();}
		}
		public string UserName
		{
			set{ _UserName=value;}
			get{return (_UserName==null)?"":_UserName.Trim();}
		}
		public string SourceIP
		{
			set{ _SourceIP=value;}
			get{return (_SourceIP==null)?"":_SourceIP.Trim();}
		}
		public string Memo1
		{
			set{ _Memo1=value;}
			get{return (_Memo1==null)?"":_Memo1.Trim();}
		}
		public string Memo2
		{
			set{ _Memo2=value;}
			get{return (_Memo2==null)?"":_Memo2.Trim();}
		}
		#endregion Model

	}
}
