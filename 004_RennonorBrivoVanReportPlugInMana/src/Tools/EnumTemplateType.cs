namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
	/// <summary>
	/// 模板类型
	/// </summary>
	public enum EnumTemplateType
	{
		/// <summary>
		/// CPU平均利用率统计
		/// </summary>
		CPUUtilization = 0, 

		/// <summary>
		/// 端口利用率统计
		/// </summary>
		PortUtilization = 1, 

		/// <summary>
		/// 内存利用率统计
		/// </summary>
		MemoryUtilization = 2
	}
}
