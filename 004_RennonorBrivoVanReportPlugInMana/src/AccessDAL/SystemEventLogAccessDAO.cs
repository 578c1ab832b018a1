/*
 * Reads and writes rows of the SystemEventLog table through OLE DB, overriding the data-access
 * members of Engine.SystemEventLogDAO. Each method builds its SQL in a StringBuilder, binds values
 * with OleDbParameter arrays and hands both to a new OleDbHelper. An entity EventTime of
 * DateTime.MinValue is stored as database NULL, and GetSystemEventLog turns NULL back into
 * DateTime.MinValue, so the two directions stay in step. Add has no identity output, so after
 * inserting it runs a second query to find the new EventID.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL
{
	public class SystemEventLogAccessDAO : Rennonor.BrivoVan.ReportPlugInManagement.Engine.SystemEventLogDAO
	{
		/// <summary>
		/// Returns every column of SystemEventLog, filtered by strWhere when it has non-blank text;
		/// strWhere is appended to the SQL unchanged, so it must already be a valid condition.
		/// </summary>
		public override DataSet GetDataSet(string strWhere)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select [EventID],[EventType],[EventSeverity],[EventTime],[EventModule],[EventDesc],[UserName],[SourceIP],[Memo1],[Memo2] ");
			strSql.Append(" FROM SystemEventLog ");
			// A null strWhere throws at Trim; a blank or whitespace-only one adds no where clause,
			// so all rows come back.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			
			OleDbHelper oledbhelper=new OleDbHelper();
			return oledbhelper.GetDataSet(strSql.ToString());
		}

		public override void  Add(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.SystemEventLog systemEventLog)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("insert into SystemEventLog(");
			strSql.Append("[EventType],[EventSeverity],[EventTime],[EventModule],[EventDesc],[UserName],[SourceIP],[Memo1],[Memo2])");
			strSql.Append(" values (");
			strSql.Append("@EventType,@EventSeverity,@EventTime,@EventModule,@EventDesc,@UserName,@SourceIP,@Memo1,@Memo2);");
			// OLE DB binds parameters by position, not by name, so this array must stay in the
			// same order as the placeholders in the values list above.
			OleDbParameter[] parameters = {
					new OleDbParameter("@EventType", OleDbType.Integer,4),
					new OleDbParameter("@EventSeverity", OleDbType.Integer,4),
					new OleDbParameter("@EventTime", OleDbType.Date,8),
					new OleDbParameter("@EventModule", OleDbType.VarChar,100),
					new OleDbParameter("@EventDesc", OleDbType.LongVarChar,1024),
					new OleDbParameter("@UserName", OleDbType.VarChar,50),
					new OleDbParameter("@SourceIP", OleDbType.VarChar,50),
					new OleDbParameter("@Memo1", OleDbType.VarChar,50),
					new OleDbParameter("@Memo2", OleDbType.VarChar,50)};
			parameters[0].Value=systemEventLog.EventType;
			parameters[1].Value=systemEventLog.EventSeverity;
			// DateTime.MinValue marks an unset time and is written as NULL; GetSystemEventLog maps
			// NULL back to MinValue.
			if(systemEventLog.EventTime.Equals(DateTime.MinValue))
			{
				parameters[2].Value=DBNull.Value;
			}
			else
			{
				parameters[2].Value=systemEventLog.EventTime;
			}
			parameters[3].Value=systemEventLog.EventModule;
			parameters[4].Value=systemEventLog.EventDesc;
			parameters[5].Value=systemEventLog.UserName;
			parameters[6].Value=systemEventLog.SourceIP;
			parameters[7].Value=systemEventLog.Memo1;
			parameters[8].Value=systemEventLog.Memo2;
			OleDbHelper oledbhelper=new OleDbHelper();
			oledbhelper.ExecuteSql(strSql.ToString(),parameters);
			// The insert returns no key, so the new row's ID is looked up by its EventType and
			// EventModule.
			OleDbParameter[] queryParameters = {
					new OleDbParameter("@EventType", OleDbType.Integer,4),
					new OleDbParameter("@EventModule", OleDbType.VarChar,100)};
			queryParameters[0].Value=systemEventLog.EventType;
			queryParameters[1].Value=systemEventLog.EventModule;
			DataSet ds=oledbhelper.GetDataSet("select [EventID] FROM SystemEventLog  where  EventType = @EventType And EventModule = @EventModule",queryParameters);
			// Keeps the largest matching EventID; for matches 3, 7 and 5 the entity gets 7. With
			// no match, EventID is set to 0.
			long ID=0;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				if(Convert.ToInt64(ds.Tables[0].Rows[i]["EventID"])>ID)
				ID=Convert.ToInt64(ds.Tables[0].Rows[i]["EventID"]);
			}
			systemEventLog.EventID=ID;
		}
		
		public override void  Update(Rennonor.BrivoVan.ReportPlugInManagement.DataEntity.SystemEventLog systemEventLog)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("update SystemEventLog set ");
			strSql.Append("[EventType]=@EventType,[EventSeverity]=@EventSeverity,[EventTime]=@EventTime,[EventModule]=@EventModule,[EventDesc]=@EventDesc,[UserName]=@UserName,[SourceIP]=@SourceIP,[Memo1]=@Memo1,[Memo2]=@Memo2");
			strSql.Append(" where EventID=@EventID ");
			// EventID comes last because it is the last placeholder in the SQL, in the where
			// clause, and OLE DB binds by position.
			OleDbParameter[] parameters = {
					new OleDbParameter("@EventType", OleDbType.Integer,4),
					new OleDbParameter("@EventSeverity", OleDbType.Integer,4),
					new OleDbParameter("@EventTime", OleDbType.Date,8),
					new OleDbParameter("@EventModule", OleDbType.VarChar,100),
					new OleDbParameter("@EventDesc", OleDbType.LongVarChar,1024),
					new OleDbParameter("@UserName", OleDbType.VarChar,50),
					new OleDbParameter("@SourceIP", OleDbType.VarChar,50),
					new OleDbParameter("@Memo1", OleDbType.VarChar,50),
					new OleDbParameter("@Memo2", OleDbType.VarChar,50),
					new OleDbParameter("@EventID", OleDbType.BigInt,8)};
			parameters[0].Value = systemEventLog.EventType;
			parameters[1].Value = systemEventLog.EventSeverity;
			if(systemEventLog.EventTime.Equals(DateTime.MinValue))
			{
				parameters[2].Value = DBNull.Value;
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
			
			
			OleDbHelper oledbhelper=new OleDbHelper();
			oledbhelper.ExecuteSql(strSql.ToString(),parameters);
			
		}




		public override void Delete(long eventid)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("delete from SystemEventLog ");
			strSql.Append(" where EventID=@EventID ");
			
			// Deleting an EventID with no row runs without error and changes nothing.
			OleDbParameter[] parameters={new OleDbParameter("@EventID", OleDbType.BigInt,8)};
			parameters[0].Value=eventid;
			OleDbHelper oledbhelper=new OleDbHelper();
			oledbhelper.ExecuteSql(strSql.ToString(),parameters);
		}
		
		/// <summary>
		/// Returns null when no row has this EventID, otherwise a new entity filled from the row.
		/// </summary>
		public override SystemEventLog GetSystemEventLog(long eventid)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select [EventID],[EventType],[EventSeverity],[EventTime],[EventModule],[EventDesc],[UserName],[SourceIP],[Memo1],[Memo2] from SystemEventLog ");
			strSql.Append(" where EventID=@EventID ");
			
			OleDbParameter[] parameters={new OleDbParameter("@EventID", OleDbType.BigInt,8)};
			parameters[0].Value=eventid;
			SystemEventLog systemeventlog= new SystemEventLog();
			OleDbHelper oledbhelper=new OleDbHelper();
			DataSet dataset=oledbhelper.GetDataSet(strSql.ToString(),parameters);
			if(dataset.Tables[0].Rows.Count==0)
			{
				return null;
			}
			else
			{
				// If more than one row came back, the values of the last row would be the ones
				// kept.
				foreach(DataRow dtrow in dataset.Tables[0].Rows)
				{
					systemeventlog.EventID=Convert.ToInt64(dtrow["EventID"]);
					// These unboxing casts need the columns to be exactly Int32; a NULL or another
					// numeric type throws InvalidCastException, while EventID goes through
					// Convert.ToInt64 and accepts any integer type.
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
					// DBNull.ToString() gives an empty string, so NULL text columns become empty
					// strings.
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
