namespace Rennonor.BrivoVan.ReportPlugInManagement.Event
{
	/// <summary>
	///事件的重要性
	/// </summary>
	public enum EnumEventSeverity
	{
		
		/// <summary>
		/// 提示
		/// </summary>
		Information = 0,
		
		/// <summary>
		///警报
		/// </summary>
		Alarm,

		/// <summary>
		///警告
		/// </summary>
		Warning,

		/// <summary>
		/// 严重
		/// </summary>
		Critical,

		/// <summary>
		/// 错误
		/// </summary>
		Error,
	}
}
