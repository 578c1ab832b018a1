using System.Data;
using System.Collections;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using DataEntity = Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;


namespace Rennonor.BrivoVan.ReportPlugInManagement.Cache
{
	/// <summary>
	/// 系统缓冲管理
	/// </summary>
	public class SystemCache
	{
		/// <summary>
		/// One process-wide table shared by all callers; core tables are stored under the enum name
		/// as a string key, so Get(object) with the enum value itself will not find them.
		/// </summary>
		private static Hashtable cache = new Hashtable();

		public static void Add(object key, object value)
		{
			// Hashtable.Add throws on a duplicate key; this overload does not take the lock used
			// by the SystemCacheKey overloads.
			cache.Add(key, value);
		}

		public static object Get(object key)
		{
			return cache[key];
		}
		#region SystemCacheKey
		private static object thisLock = new object();   

		/// <summary>
		/// 获取指定的系统核心缓冲表。如果不存在，则先建成再返回数据
		/// </summary>
		/// <param name="systemCacheKey">键值编号</param>
		/// <returns>DataTable</returns>
		public static object Get(SystemCacheKey systemCacheKey)
		{
			// The check and the read run under the lock, so a concurrent Update or Clear cannot
			// remove the entry between them.
			lock (thisLock)
			{
				if (cache.ContainsKey(systemCacheKey.ToString()))
				{
					return cache[systemCacheKey.ToString()];
				}
				else
				{
					// Loads the table; if the key has no case in the switch, nothing is added and
					// the read below returns null.
					Add(systemCacheKey);
					return cache[systemCacheKey.ToString()];
				}
			}
		}

		/// <summary>
		/// 添加指定的数据
		/// </summary>
		/// <param name="systemCacheKey">cacheItem</param>
		public static void Add(SystemCacheKey systemCacheKey)
		{
			// The existence check is repeated inside the lock so two threads missing the cache at
			// once load the table only once.
			lock (thisLock)
			{
				// 如果已经存在，则不执行
				if (cache.ContainsKey(systemCacheKey.ToString()))
				{
					return;
				}

				switch (systemCacheKey)
				{
                    case SystemCacheKey.CollectOIDInfomationKey:
                        AddCollectOIDInfomation();
                        break;									
					case SystemCacheKey.DeviceKey:
						AddDevice();
						break;					
					case SystemCacheKey.Interface1Key:
						AddInterface1();
						break;					
				}
			}		
		}
		
		/// <summary>
		/// 更新指定的数据表
		/// </summary>
		/// <param name="systemCacheKey">cacheItem</param>
		public static void Update(SystemCacheKey systemCacheKey)
		{
			lock (thisLock)
			{
				// Remove then reload; if the reload throws, the entry stays absent and the next
				// Get loads it again.
				switch (systemCacheKey)
				{
                    case SystemCacheKey.CollectOIDInfomationKey:
                        cache.Remove(SystemCacheKey.CollectOIDInfomationKey.ToString());
                        AddCollectOIDInfomation(); 
                        break;					
					case SystemCacheKey.DeviceKey:
						cache.Remove(SystemCacheKey.DeviceKey.ToString());
						AddDevice();
						break;					
					case SystemCacheKey.Interface1Key:
						cache.Remove(SystemCacheKey.Interface1Key.ToString());
						AddInterface1();
						break;					
				}
			}		
		}

		#region 核心缓冲表加载事物

        //向缓存中加载数据表
        private static void AddCollectOIDInfomation()
        {
            DataFactory dataFactory = DataFactory.CreateFactory();
            CollectOIDInfomationDAO collectOIDInfomationDAO = dataFactory.GetCollectOIDInfomationDAO();
            // An empty filter reads every row of the table.
            DataSet tempDataSet = collectOIDInfomationDAO.GetDataSet("");
            tempDataSet.Tables[0].TableName = "CollectOIDInfomation";
            cache.Add(SystemCacheKey.CollectOIDInfomationKey.ToString(), tempDataSet.Tables[0]);
        }
		//向缓存中加载数据表
		private static void AddDevice()
		{
			DataFactory dataFactory = DataFactory.CreateFactory();
			DeviceDAO deviceDAO = dataFactory.GetDeviceDAO();
			DataSet tempDataSet = deviceDAO.GetDataSet("");
			tempDataSet.Tables[0].TableName = "Device";
			cache.Add(SystemCacheKey.DeviceKey.ToString(), tempDataSet.Tables[0]);
		}			
		//向缓存中加载数据表
		private static void AddInterface1()
		{
			DataFactory dataFactory = DataFactory.CreateFactory();
			Interface1DAO interface1DAO = dataFactory.GetInterface1DAO();
			DataSet tempDataSet = interface1DAO.GetDataSet("");
			tempDataSet.Tables[0].TableName = "Interface1";
			cache.Add(SystemCacheKey.Interface1Key.ToString(), tempDataSet.Tables[0]);
		}				
		#endregion

		#endregion

		/// <summary>
		/// 清空所有的数据
		/// </summary>
		public static void Clear()
		{
			// Swaps the reference under the lock, so a load already running finishes first.
			lock (thisLock)
			{
				cache = new Hashtable();
			}
		}
}

}
