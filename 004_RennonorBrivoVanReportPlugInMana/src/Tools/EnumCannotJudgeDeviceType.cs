namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
	/// <summary>
	/// 无法判断型号的设备类型
	/// </summary>
	public enum EnumCannotJudgeDeviceType
	{
		/// <summary>
		/// 子地图 
		/// </summary>
		submap = 0,

		/// <summary>
		/// 泛SNMP设备 
		/// </summary>
		gensnmpdevice = 1,

		/// <summary>
		/// 非SNMP设备 
		/// </summary>
		nonsnmpdevice = 2
	}
}
