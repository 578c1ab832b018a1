namespace Rennonor.BrivoVan.ReportPlugInManagement.Cache
{
	/// <summary>
	/// 本应用系统的缓存主键
	/// </summary>
	public enum SystemCacheKey
	{
		/// <summary>
		/// 存放采集OID数据的主键
		/// </summary>
		CollectOIDInfomationKey = 0,
		/// <summary>
		/// 存放设备数据的主键
		/// </summary>
		DeviceKey = 1,
		/// <summary>
		/// 存放端口数据的主键
		/// </summary>
		Interface1Key = 2
	}
}
