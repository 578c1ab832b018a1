namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
	/// <summary>
	/// 任务类型
	/// </summary>
	public enum EnumTaskType
	{
		/// <summary>
		/// 采集新任务
		/// </summary>
		CollectorTask = 0, 

		/// <summary>
		/// DView调用批处理任务
		/// </summary>
		BrivoVanScheduleBatch = 1,

        /// <summary>
        /// 测试任务
        /// </summary>
        TestTask = 5
	}
}
