using System.Data;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
	/// 任务数据访问接口
	/// </summary>
	public abstract class TaskDAO
	{
		/// <summary>
		/// 获取任务列表
		/// </summary>
		/// <param name="strWhere">查询条件</param>
		/// <returns>Task列表</returns>
		public abstract DataSet GetDataSet(string strWhere);
		/// <summary>
		/// 添加任务
		/// </summary>
		/// <param name="task">任务实体</param>
		public abstract void  Add(Task task);
		/// <summary>
		/// 修改任务
		/// </summary>
		/// <param name="task">任务实体</param>
		public abstract void  Update(Task task);
		/// <summary>
		/// 删除任务
		/// </summary>
		/// <param name="id">任务ID</param>
		public abstract void  Delete(long id);
		/// <summary>
		/// 根据任务ID查询任务
		/// </summary>
		/// <param name="id">任务ID</param>
		/// <returns>任务实体</returns>
		public abstract Task GetTask(long id);
	}
}
