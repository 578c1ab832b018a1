/*
 * Serializable holder for a domain right: an ID, a name and two comment strings. Each string
 * getter turns null into an empty string and trims whitespace, so setting DomainName to " Ops "
 * reads back "Ops" while the field keeps the value as it was set.
 */
using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
	/// <summary>
	///域权限表类
	/// </summary>
	[Serializable]
	public class DomainRight
	{
		/// <summary>
		/// 域ID
		/// </summary>
		private long _DomainID;
		/// <summary>
		/// 域名称
		/// </summary>
		private string _DomainName;
		/// <summary>
		/// These two fields carry no meaning of their own in this class; they are only stored and
		/// trimmed on read.
		/// </summary>
		private string _Comment1;
		private string _Comment2;
		public DomainRight()
		{
		}
		/// <summary>
		/// DomainRight
		/// </summary>
		public DomainRight(long DomainID,string DomainName,string Comment1,string Comment2)
		{
			_DomainID=DomainID;
			_DomainName=DomainName;
			_Comment1=Comment1;
			_Comment2=Comment2;
		}
		/// <summary>
		/// 域ID
		/// </summary>
		public long DomainID
		{
			set{ _DomainID=value;}
			get{return _DomainID;}
		}
		/// <summary>
		/// 域名称
		/// </summary>
		public string DomainName
		{
			set{ _DomainName=value;}
			get{return _DomainName==null?string.Empty:_DomainName.Trim();}
		}
		public string Comment1
		{
			set{ _Comment1=value;}
			get{return _Comment1==null?string.Empty:_Comment1.Trim();}
		}
		public string Comment2
		{
			set{ _Comment2=value;}
			get{return _Comment2==null?string.Empty:_Comment2.Trim();}
		}
	}
}
