/*
 * Declares the abstract data-access contract for Collector records. Subclasses supply every
 * member: DataSet results for filtered, list, run-list and detail queries; add, update and delete
 * operations; and a lookup that returns a single Collector object. No method is implemented here,
 * so behaviour depends entirely on the subclass a caller receives.
 */
using System.Data;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
	/// 数据访问类:CollectorDAO
	/// </summary>
	public abstract class CollectorDAO
	{
		/* 基础方法表：
		 *  public DataSet GetDataSet(string strWhere);//获得数据列表
		 *  public void Add(Collector collector);//增加一条数据
		 *  public void Update(Collector collector);//更新一条数据
		 *  public void Delete(long id);//删除一条数据
		 *  public Collector GetCollector(long id);//得到一个对象实体
		*/
		#region  BasicMethod

		public abstract DataSet GetDataSet(string strWhere);
        public abstract DataSet GetCollectorList();

        public abstract DataSet GetCollectorRunList();

        public abstract DataSet GetCollectorDetailInfo(long id);


		public abstract void Add(Collector collector);
		public abstract void Update(Collector collector);
		public abstract void Delete(long id);
        public abstract void DeleteAllByCollector(long id);
        public abstract Collector GetCollector(long id);


		#endregion
	}
}
