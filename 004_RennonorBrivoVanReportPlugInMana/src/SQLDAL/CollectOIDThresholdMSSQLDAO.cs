/*
 * Implements the CollectOIDThreshold data-access contract on SQL Server through Tools.SqlService.
 * Every method builds its statement in a StringBuilder, creates a new SqlService, sets its
 * ConnectionString from Tools.Constant.SqlString and only then executes, so nothing is shared
 * between calls except that constant. Single rows are keyed by the int ID column, and lookups map
 * the returned row onto a new CollectOIDThreshold entity.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;

using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;

namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
	public class CollectOIDThresholdMSSQLDAO : CollectOIDThresholdDAO
	{
		public override DataSet GetDataSet(string strWhere) 
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [ID],[CollectorID],[OIDID],[ThresholdValue] ");
			strSql.Append(" FROM CollectOIDThreshold ");
			// The filter text goes in unchanged after WHERE. An empty or blank string returns the
			// whole table, and null throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}

			Tools.SqlService sqlserver= new Tools.SqlService();

			sqlserver.ConnectionString=Tools.Constant.SqlString;
			return sqlserver.ExecuteSqlDataSet(strSql.ToString());
		}
			
		/// <summary>
		/// 添加一录
		/// </summary>
		public override void Add(CollectOIDThreshold collectOIDThreshold)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into CollectOIDThreshold(");
			// ID is not inserted, and the entity's ID is not read back after the insert.
			strSql.Append("[CollectorID],[OIDID],[ThresholdValue])");
			strSql.Append(" values (");
			strSql.Append("@CollectorID,@OIDID,@ThresholdValue)");
			SqlParameter[] parameters = {
										new SqlParameter("@CollectorID", SqlDbType.BigInt,8),
										new SqlParameter("@OIDID", SqlDbType.BigInt,8),
										new SqlParameter("@ThresholdValue", SqlDbType.VarChar,10)};
			parameters[0].Value = collectOIDThreshold.CollectorID;
			parameters[1].Value = collectOIDThreshold.OIDID;
			parameters[2].Value = collectOIDThreshold.ThresholdValue;

			Tools.SqlService sqlserver= new Tools.SqlService();
			sqlserver.ConnectionString=Tools.Constant.SqlString;
			sqlserver.ExecuteSql(strSql.ToString(),parameters);	
		}		
		/// <summary>
		/// 更新一录
		/// </summary>
		public override void Update(CollectOIDThreshold collectOIDThreshold)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update CollectOIDThreshold set ");
			strSql.Append("[CollectorID]=@CollectorID,[OIDID]=@OIDID,[ThresholdValue]=@ThresholdValue");
			strSql.Append(" where ID=@ID ");
			// SqlClient matches parameters by name, so @ID can sit first in the array although it
			// comes last in the statement.
			SqlParameter[] parameters = {
										new SqlParameter("@ID", SqlDbType.Int,4),
										new SqlParameter("@CollectorID", SqlDbType.BigInt,8),
										new SqlParameter("@OIDID", SqlDbType.BigInt,8),
										new SqlParameter("@ThresholdValue", SqlDbType.VarChar,10)};
			parameters[0].Value = collectOIDThreshold.ID;
			parameters[1].Value = collectOIDThreshold.CollectorID;
			parameters[2].Value = collectOIDThreshold.OIDID;
			parameters[3].Value = collectOIDThreshold.ThresholdValue;

			Tools.SqlService sqlserver= new Tools.SqlService();
			sqlserver.ConnectionString=Tools.Constant.SqlString;
			sqlserver.ExecuteSql(strSql.ToString(),parameters);	
		}

		/// <summary>
		/// 删除一录
		/// </summary>
		public override void Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			// T-SQL allows DELETE without FROM. This removes every row whose ID equals the given
			// value, and an ID that is not present matches no row.
			strSql.Append("delete CollectOIDThreshold ");
			strSql.Append(" where ID=@ID ");
						
			SqlParameter[] parameters = {
										new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = id;

			Tools.SqlService sqlserver= new Tools.SqlService();
			sqlserver.ConnectionString=Tools.Constant.SqlString;
		    sqlserver.ExecuteSql(strSql.ToString(),parameters);	

		}		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override CollectOIDThreshold GetCollectOIDThreshold(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [ID],[CollectorID],[OIDID],[ThresholdValue] from CollectOIDThreshold ");
			strSql.Append(" where ID=@ID ");

			SqlParameter[] parameters = {
										new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = id;

			CollectOIDThreshold  collectOIDThreshold = new CollectOIDThreshold ();			
			Tools.SqlService sqlserver= new Tools.SqlService();
			sqlserver.ConnectionString=Tools.Constant.SqlString;
			DataSet ds=sqlserver.ExecuteSqlDataSet(strSql.ToString(),parameters);
			// An ID with no row gives null.
			if(ds.Tables[0].Rows.Count==0)
			{
				return null;
			}
			else
			{				
				// With several matching rows, the last one's values are kept.
				foreach(DataRow row in ds.Tables[0].Rows)
				{
					// The casts need ID to come back as int, and CollectorID and OIDID as bigint;
					// any other type or DBNull throws InvalidCastException. ThresholdValue is kept
					// as a string.
					collectOIDThreshold.ID=(int)row["ID"];
					collectOIDThreshold.CollectorID=(long)row["CollectorID"];
					collectOIDThreshold.OIDID=(long)row["OIDID"];
					collectOIDThreshold.ThresholdValue= row["ThresholdValue"].ToString();
					}

				return collectOIDThreshold;
			}
		}



	}
}
