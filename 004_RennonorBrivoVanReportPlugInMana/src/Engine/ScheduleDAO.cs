using System.Data;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
	/// 调度数据访问接口
	/// </summary>
	public abstract class ScheduleDAO
	{
		/// <summary>
		/// 获取调度列表
		/// </summary>
		/// <param name="strWhere">查询条件</param>
		/// <returns>Schedule列表</returns>
		public abstract DataSet GetDataSet(string strWhere);
		/// <summary>
		/// 添加调度
		/// </summary>
		/// <param name="schedule">schedule实体</param>
		public abstract void Add(Schedule schedule);
		/// <summary>
		/// 修改调度
		/// </summary>
		/// <param name="schedule">调度实体</param>
		public abstract void Update(Schedule schedule);
		/// <summary>
		/// 删除调度
		/// </summary>
		/// <param name="id">调度ID</param>
		public abstract void Delete(long id);
		/// <summary>
		/// 查询调度
		/// </summary>
		/// <param name="id">调度ID</param>
		public abstract Schedule GetSchedule(long id);
	}
}
