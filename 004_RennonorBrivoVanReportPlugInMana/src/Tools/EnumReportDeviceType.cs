namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
	/// <summary>
	/// 按固定型号族匹配SNMP命令的设备类型
	/// </summary>
	public enum EnumReportDeviceType
	{
		/// <summary>
		/// DGS-34xx系列
		/// </summary>
		DGS34 = 0,

		/// <summary>
		/// DGS-36xx系列
		/// </summary>
		DGS36 = 1,

		/// <summary>
		/// DGS-3100系列
		/// </summary>
		DGS3100 = 2
	}
}
