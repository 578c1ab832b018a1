/*
 * Persists SystemEventLog entries in the SystemEventLog table on SQL Server for the
 * SystemEventLogDAO contract. Every method builds SQL text, opens a new SqlService on
 * Constant.SqlString and runs it alone. Add writes an entry and copies the generated EventID back
 * into the entity, Update rewrites all columns by EventID, and GetSystemEventLog reads one entry
 * back. EventTime travels as DateTime.MinValue in the entity and as a database null in the table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
	public class SystemEventLogMSSQLDAO : Rennonor.BrivoVan.ReportPlugInManagement.Engine.SystemEventLogDAO
	{
		/// <summary>
		/// Lists all entries, or those matching strWhere appended verbatim as the where clause; a
		/// null strWhere throws at Trim.
		/// </summary>
		public override DataSet GetDataSet(string strWhere)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select [EventID],[EventType],[EventSeverity],[EventTime],[EventModule],[EventDesc],[UserName],[SourceIP],[Memo1],[Memo2] ");
			strSql.Append(" FROM SystemEventLog ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			
			SqlService sqlservice = new SqlService();
			sqlservice.ConnectionString = Constant.SqlString;
			return sqlservice.ExecuteSqlDataSet(strSql.ToString());
		}

		/// <summary>
		/// Inserts an entry and sets systemEventLog.EventID to the new identity, so the caller's
		/// object is changed.
		/// </summary>
		public override void  Add(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.SystemEventLog systemEventLog)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("insert into SystemEventLog(");
			strSql.Append("[EventType],[EventSeverity],[EventTime],[EventModule],[EventDesc],[UserName],[SourceIP],[Memo1],[Memo2])");
			strSql.Append(" values (");
			strSql.Append("@EventType,@EventSeverity,@EventTime,@EventModule,@EventDesc,@UserName,@SourceIP,@Memo1,@Memo2);");
			// Same batch as the insert: @@identity, the session's last identity value, is assigned
			// to @inputID.
			strSql.Append("Select @inputID = @@identity From SystemEventLog;");
			SqlParameter identity = new SqlParameter("@inputID", SqlDbType.BigInt);
			identity.Direction = ParameterDirection.Output;
			// Indexes 0 to 8 follow the column list and the output parameter must stay last, since
			// EventID is read from parameters.Length-1.
			SqlParameter[] parameters = {
					new SqlParameter("@EventType", SqlDbType.Int,4),
					new SqlParameter("@EventSeverity", SqlDbType.Int,4),
					new SqlParameter("@EventTime", SqlDbType.DateTime,8),
					new SqlParameter("@EventModule", SqlDbType.VarChar,100),
					new SqlParameter("@EventDesc", SqlDbType.VarChar,1024),
					new SqlParameter("@UserName", SqlDbType.VarChar,50),
					new SqlParameter("@SourceIP", SqlDbType.VarChar,50),
					new SqlParameter("@Memo1", SqlDbType.VarChar,50),
					new SqlParameter("@Memo2", SqlDbType.VarChar,50),
					identity};
			parameters[0].Value=systemEventLog.EventType;
			parameters[1].Value=systemEventLog.EventSeverity;
			// An EventTime of DateTime.MinValue is sent as a SQL null; GetSystemEventLog maps that
			// null back to MinValue.
			if(systemEventLog.EventTime.Equals(DateTime.MinValue))
			{
				parameters[2].Value=System.Data.SqlTypes.SqlDateTime.Null;
			}
			else
			{
				parameters[2].Value=systemEventLog.EventTime;
			}
			parameters[3].Value=systemEventLog.EventModule;
			// EventDesc may carry up to 1024 characters; a longer text is cut to that length when
			// sent, as are the 50- and 100-character fields.
			parameters[4].Value=systemEventLog.EventDesc;
			parameters[5].Value=systemEventLog.UserName;
			parameters[6].Value=systemEventLog.SourceIP;
			parameters[7].Value=systemEventLog.Memo1;
			parameters[8].Value=systemEventLog.Memo2;
			SqlService sqlservice = new SqlService();
			sqlservice.ConnectionString = Constant.SqlString;
			sqlservice.ExecuteSql(strSql.ToString(),parameters);
			// For example, identity 7 comes back as a boxed long 7 and EventID becomes 7; a null
			// Value makes this cast throw.
			systemEventLog.EventID=(long)parameters[parameters.Length-1].Value;
		}
		
		/// <summary>
		/// Overwrites all nine data columns of the row whose EventID matches, with no check that
		/// such a row exists.
		/// </summary>
		public override void  Update(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.SystemEventLog systemEventLog)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("update SystemEventLog set ");
			strSql.Append("[EventType]=@EventType,[EventSeverity]=@EventSeverity,[EventTime]=@EventTime,[EventModule]=@EventModule,[EventDesc]=@EventDesc,[UserName]=@UserName,[SourceIP]=@SourceIP,[Memo1]=@Memo1,[Memo2]=@Memo2");
			strSql.Append(" where EventID=@EventID ");
			// Same order as Add without the output parameter; EventID is last at index 9 to feed
			// the where clause.
			SqlParameter[] parameters = {
					new SqlParameter("@EventType", SqlDbType.Int,4),
					new SqlParameter("@EventSeverity", SqlDbType.Int,4),
					new SqlParameter("@EventTime", SqlDbType.DateTime,8),
					new SqlParameter("@EventModule", SqlDbType.VarChar,100),
					new SqlParameter("@EventDesc", SqlDbType.VarChar,1024),
					new SqlParameter("@UserName", SqlDbType.VarChar,50),
					new SqlParameter("@SourceIP", SqlDbType.VarChar,50),
					new SqlParameter("@Memo1", SqlDbType.VarChar,50),
					new SqlParameter("@Memo2", SqlDbType.VarChar,50),
					new SqlParameter("@EventID", SqlDbType.BigInt,8)};
			parameters[0].Value = systemEventLog.EventType;
			parameters[1].Value = systemEventLog.EventSeverity;
			if(systemEventLog.EventTime.Equals(DateTime.MinValue))
			{
				parameters[2].Value = System.Data.SqlTypes.SqlDateTime.Null;
			}
			else
			{
				parameters[2].Value = systemEventLog.EventTime;
			}
			parameters[3].Value = systemEventLog.EventModule;
			parameters[4].Value = systemEventLog.EventDesc;
			parameters[5].Value = systemEventLog.UserName;
			parameters[6].Value = systemEventLog.SourceIP;
			parameters[7].Value = systemEventLog.Memo1;
			parameters[8].Value = systemEventLog.Memo2;
			parameters[9].Value = systemEventLog.EventID;
			
			
			SqlService sqlservice = new SqlService();
			sqlservice.ConnectionString = Constant.SqlString;
			// The affected-row count is ignored, so an unknown EventID changes nothing and raises
			// no error.
			sqlservice.ExecuteSql(strSql.ToString(),parameters);
			
		}




		/// <summary>
		/// Removes the entry with the given EventID; zero matching rows is not reported.
		/// </summary>
		public override void Delete(long eventid)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("delete from SystemEventLog ");
			strSql.Append(" where EventID=@EventID ");
			
			SqlParameter[] parameters={new SqlParameter("@EventID", SqlDbType.BigInt,8)};
			parameters[0].Value=eventid;
			SqlService sqlservice = new SqlService();
			sqlservice.ConnectionString = Constant.SqlString;
			sqlservice.ExecuteSql(strSql.ToString(),parameters);
		}
		
		public override SystemEventLog GetSystemEventLog(long eventid)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select [EventID],[EventType],[EventSeverity],[EventTime],[EventModule],[EventDesc],[UserName],[SourceIP],[Memo1],[Memo2] from SystemEventLog ");
			strSql.Append(" where EventID=@EventID ");
			
			SqlParameter[] parameters={new SqlParameter("@EventID", SqlDbType.BigInt,8)};
			parameters[0].Value=eventid;
			SystemEventLog systemeventlog= new SystemEventLog();
			SqlService sqlservice = new SqlService();
			sqlservice.ConnectionString = Constant.SqlString;
			DataSet dataset=sqlservice.ExecuteSqlDataSet(strSql.ToString(),parameters);
			// No row gives null; otherwise each row is copied into the same entity and the last
			// one wins.
			if(dataset.Tables[0].Rows.Count==0)
			{
				return null;
			}
			else
			{
				foreach(DataRow dtrow in dataset.Tables[0].Rows)
				{
					systemeventlog.EventID=Convert.ToInt64(dtrow["EventID"]);
					// EventType and EventSeverity are unboxed directly, so they need Int columns
					// and non-null values, or the cast throws.
					systemeventlog.EventType=(int)dtrow["EventType"];
					systemeventlog.EventSeverity=(int)dtrow["EventSeverity"];
					if(dtrow["EventTime"].Equals(DBNull.Value))
					{
						systemeventlog.EventTime=DateTime.MinValue;
					}
					else
					{
						systemeventlog.EventTime=(DateTime)dtrow["EventTime"];
					}
					// ToString turns a database null into an empty string, so these fields never
					// come back null.
					systemeventlog.EventModule=dtrow["EventModule"].ToString();
					systemeventlog.EventDesc=dtrow["EventDesc"].ToString();
					systemeventlog.UserName=dtrow["UserName"].ToString();
					systemeventlog.SourceIP=dtrow["SourceIP"].ToString();
					systemeventlog.Memo1=dtrow["Memo1"].ToString();
					systemeventlog.Memo2=dtrow["Memo2"].ToString();
					
				}
				return systemeventlog;
			}
		}
	}
}
