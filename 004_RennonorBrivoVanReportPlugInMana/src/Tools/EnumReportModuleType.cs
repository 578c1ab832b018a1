namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
	/// <summary>
	/// 模块类型
	/// </summary>
	public enum EnumReportModuleType
	{
		/// <summary>
		/// 5秒内CPU平均利用率统计
		/// </summary>
		CPUUtilizationIn5Sec = 0, 

		/// <summary>
		/// 1分钟内CPU平均利用率统计
		/// </summary>
		CPUUtilizationIn1Min = 1, 

		/// <summary>
		/// 5分钟内CPU平均利用率统计
		/// </summary>
		CPUUtilizationIn5Min = 2, 

		/// <summary>
		/// 内存利用率统计
		/// </summary>
		MemoryUtilization = 3, 

		/// <summary>
		/// 端口利用率统计
		/// </summary>
		PortUtilization = 4,

		/// <summary>
		/// CPU利用率，与CollectOIDInfomation.Meaning相同
		/// </summary>
		CPUUtilization = 5
	}
}
