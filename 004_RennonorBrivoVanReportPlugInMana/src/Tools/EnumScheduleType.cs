namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
	/// <summary>
	/// 计划周期
	/// </summary>
	public enum EnumScheduleType
	{
		/// <summary>
		/// 一次
		/// </summary>
		Once = 0,
		/// <summary>
		/// 每天
		/// </summary>
		Day = 1,
		/// <summary>
		/// 每周
		/// </summary>
		Week = 2,
		/// <summary>
		/// 每月
		/// </summary>
		Month = 3
	}
}
