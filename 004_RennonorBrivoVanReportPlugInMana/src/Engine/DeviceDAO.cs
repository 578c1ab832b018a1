using System.Data;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
	/// 数据访问抽象基础类
	/// </summary>
	public abstract class DeviceDAO 
	{		
		#region  BasicMethod
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public abstract DataSet GetDataSet(string strWhere);
        /// <summary>
		/// 增加一条数据
		/// </summary>
        public abstract void Add(Device device);
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public abstract void Update(Device device);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public abstract void Delete(long id);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public abstract Device GetDevice(long id);
		#endregion  BasicMethod
	}
}
