namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
	/// <summary>
	/// OID类型
	/// </summary>
	public enum EnumOIDType
	{
		/// <summary>
		/// 普通类型
		/// </summary>
		Normal = 0,
		/// <summary>
		/// 系统类型
		/// </summary>
		System = 1, 
	}
}
