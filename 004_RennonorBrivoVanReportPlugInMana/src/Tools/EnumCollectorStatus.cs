namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
	/// <summary>
	/// 采集器状态
	/// </summary>
	public enum EnumCollectorStatus
	{
		/// <summary>
		/// 处于初始状态
		/// </summary>
		Initial = 0,
		/// <summary>
		/// 正在执行状态
		/// </summary>
		Running = 1,
		/// <summary>
		/// 停止状态
		/// </summary>
		Stop = 2,
		/// <summary>
		/// 已经完成状态
		/// </summary>
		Finished = 3
	}
}
