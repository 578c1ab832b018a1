using System.Data;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
	/// 收集器组数据访问接口
	/// </summary>
	public abstract class CollectorGroupDAO
	{
		/// <summary>
		/// 获取收集器组列表
		/// </summary>
		/// <param name="strWhere">查询条件</param>
		/// <returns>收集器组列表</returns>
		public abstract DataSet GetDataSet(string strWhere);
		/// <summary>
		/// 添加收集器组
		/// </summary>
		/// <param name="collectorGroup">收集器组实体</param>
		public abstract void  Add(CollectorGroup collectorGroup);
		/// <summary>
		/// 修改收集器组
		/// </summary>
		/// <param name="collectorGroup">收集器组实体</param>
		public abstract void  Update(CollectorGroup collectorGroup);
		/// <summary>
		/// 删除收集器组
		/// </summary>
		/// <param name="id">收集器组ID</param>
		public abstract void  Delete(long id);
		/// <summary>
		/// 查询收集器组
		/// </summary>
		/// <param name="id">收集器组ID</param>
		/// <returns>收集器组实体</returns>
		public abstract CollectorGroup GetCollectorGroup(long id);
	}
}
