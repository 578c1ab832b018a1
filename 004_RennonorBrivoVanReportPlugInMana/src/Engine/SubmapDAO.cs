/*
 * Declares the stateless contract that concrete backend classes override for Submap storage. It
 * covers a DataSet query filtered by a caller-supplied condition, add, update, delete by id and
 * lookup of one Submap by id.
 */
using System.Data;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	#region CreateByCodeSmith

	/// <summary>
	/// Submap数据访问抽象基础类
	/// </summary>
	public abstract class SubmapDAO
	{

		public abstract DataSet GetDataSet(string strWhere);

		/// <summary>
		/// 增加一条数据
		/// </summary>
        public abstract void Add(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.Submap submap);

		/// <summary>
		/// 更新一条数据
		/// </summary>
        public abstract void Update(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.Submap submap);

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public abstract void Delete(long id);

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public abstract Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.Submap GetSubmap(long id);

	}
	#endregion
}
