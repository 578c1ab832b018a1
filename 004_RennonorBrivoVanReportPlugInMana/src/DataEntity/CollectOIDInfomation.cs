/*
 * Holds one CollectOIDInfomation record as a serializable entity with plain get/set properties,
 * filled either field by field or all at once through the full constructor. The string properties
 * OID, RelateDeviceType and Meaning trim their value on read and return an empty string instead of
 * null, while the stored field keeps exactly what was set.
 */
using System;
namespace Rennonor.BrivoVan.ReportPlugInManagement.DataEntity
{
	/// <summary>
	/// 实体类CollectOIDInfomation
	/// </summary>
	[Serializable]
	public class CollectOIDInfomation
	{
        #region Model
		private long _ID;
		private string _OID;
		private int _OIDType;
		private string _RelateDeviceType;
		private string _Meaning;
		private int _IfDevice;
		private int _IfPercent;
		private int _IfPublic;
		private int _IfAbsolute;
		#endregion

        #region Constructors
        public CollectOIDInfomation()
		{
		}

        public CollectOIDInfomation(	long ID,
			string OID,
			int OIDType,
			string RelateDeviceType,
			string Meaning,
			int IfDevice,
			int IfPercent,
			int IfPublic,
			int IfAbsolute
			)
		{
			this._ID=ID;
			this._OID=OID;
			this._OIDType=OIDType;
			this._RelateDeviceType=RelateDeviceType;
			this._Meaning=Meaning;
			this._IfDevice=IfDevice;
			this._IfPercent=IfPercent;
			this._IfPublic=IfPublic;
			this._IfAbsolute=IfAbsolute;
		}
        #endregion

        #region Public members
        public long ID
		{
			set{ _ID=value;}
			get{return _ID;}
		}
		public string OID
		{
			set{ _OID=value;}
            // A value set as ' abc ' reads back as 'abc', and a null set reads back as an empty
            // string.
            get { return _OID != null ? _OID.Trim() : string.Empty; }
		}
		public int OIDType
		{
			set{ _OIDType=value;}
			get{return _OIDType;}
		}
		public string RelateDeviceType
		{
			set{ _RelateDeviceType=value;}
            get { return _RelateDeviceType != null ? _RelateDeviceType.Trim() : string.Empty; }
		}
		public string Meaning
		{
			set{ _Meaning=value;}
            get { return _Meaning != null ? _Meaning.Trim() : string.Empty; }
		}
		public int IfDevice
		{
			set{ _IfDevice=value;}
			get{return _IfDevice;}
		}
		public int IfPercent
		{
			set{ _IfPercent=value;}
			get{return _IfPercent;}
		}
		public int IfPublic
		{
			set{ _IfPublic=value;}
			get{return _IfPublic;}
		}
		public int IfAbsolute
		{
			set{ _IfAbsolute=value;}
			get{return _IfAbsolute;}
		}
		#endregion
    }
}
