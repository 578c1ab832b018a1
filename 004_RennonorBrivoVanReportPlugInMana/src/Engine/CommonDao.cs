/*
 * Declares the two statement-execution entry points, plain SQL or SQL with provider-neutral
 * DbParameter values, for data layers to implement.
 */
using System.Data.Common;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
	///  公共数据访问接口
	/// </summary>
	public abstract class CommonDao
	{

		public abstract int ExecuteSql(string SQLString);

		public abstract int ExecuteSql(string SQLString, DbParameter[] cmdParms);
	}
}
