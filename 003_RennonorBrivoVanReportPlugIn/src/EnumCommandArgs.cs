namespace Rennonor.BrivoVan.ReportPlugIn
{
	/// <summary>
	/// 网管主程序启动插件时的命令关键字
	/// </summary>
	public enum EnumCommandArgs
	{
		/// <summary>
		/// 收集器配置
		/// </summary>
		CollectorConfig = 0,

		/// <summary>
		/// 启动收集器
		/// </summary>
		StartupCollector = 1,

		/// <summary>
		/// 收集器报表
		/// </summary>
		CollectorReport = 2,

		/// <summary>
		/// 调度管理
		/// </summary>
		ScheduleManage = 3,

		/// <summary>
		/// CPU利用率模板
		/// </summary>
		CPUUtilization = 4,

		/// <summary>
		/// 内存利用率模板
		/// </summary>
		MemoryUtilization = 5,

		/// <summary>
		/// 端口利用率模板
		/// </summary>
		PortUtilization = 6,

		/// <summary>
		/// 调度配置
		/// </summary>
		ScheduleConfig = 7,

		/// <summary>
		/// 定制报告批处理程序
		/// </summary>
		BrivoVanScheduleBatch = 8,

		/// <summary>
		/// 设备清单报表
		/// </summary>
		Inventory = 9
	}
}
