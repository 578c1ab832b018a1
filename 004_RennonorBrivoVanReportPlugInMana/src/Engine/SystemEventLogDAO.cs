/*
 * Defines the abstract contract for SystemEventLog records: a filtered DataSet query, add, update,
 * delete by event ID and a single-record lookup. Every member is abstract, so a concrete subclass
 * must provide all the storage logic.
 */
using System.Data;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
	/// 数据访问类:SystemEventLogDAO
	/// </summary>
	public abstract class SystemEventLogDAO
	{
		/* 基础方法表：
		 *  public DataSet GetDataSet(string strWhere);//获得数据列表
		 *  public void Add(SystemEventLog SystemEventLog);//增加一条数据
		 *  public void Update(SystemEventLog SystemEventLog);//更新一条数据
		 *  public void Delete(long eventID);//删除一条数据
		 *  public SystemEventLog GetSystemEventLog(long eventID);//得到一个对象实体
		*/
		#region  BasicMethod

		public abstract DataSet GetDataSet(string strWhere);
		public abstract void Add(SystemEventLog SystemEventLog);
		public abstract void Update(SystemEventLog SystemEventLog);
		public abstract void Delete(long eventID);
		public abstract SystemEventLog GetSystemEventLog(long eventID);

		#endregion
	}
}
