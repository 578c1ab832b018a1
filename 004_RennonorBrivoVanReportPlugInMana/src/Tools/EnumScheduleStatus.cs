namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
	/// <summary>
	/// 计划状态
	/// </summary>
	public enum EnumScheduleStatus
	{
		/// <summary>
		/// 非法
		/// </summary>
		Unvalid = 0,
		/// <summary>
		/// 有效
		/// </summary>
		Valid = 1
	}
}
