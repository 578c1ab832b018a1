/*
 * dsGet creates a SqlService, sets its connection string from Constant.SqlString, and then returns
 * null without running a query.
 */
using System.Data;
using System.Data.SqlClient;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.DAL
{
	/// <summary>
	/// 数据访问类:TaskDAL1
	/// </summary>
	public class TaskDAL1
	{		
		#region  BasicMethod

	

		/// <summary>
		/// 得到数据表
		/// </summary>
		public DataSet  dsGet()
		{
		SqlService sql=new SqlService();
		sql.ConnectionString=Constant.SqlString;
		return null ;
		}
		#endregion  BasicMethod
	}
}
