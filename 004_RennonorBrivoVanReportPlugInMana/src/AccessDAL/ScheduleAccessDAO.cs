/*
 * Reads and writes rows of the Schedule table through OleDbHelper, mapping them to and from
 * Schedule entities as the Access-backed implementation of ScheduleDAO. Each method builds its SQL
 * text in a StringBuilder, binds values as positional OleDb parameters and creates a fresh
 * OleDbHelper for the call, so no state is kept between calls. Unset dates travel as
 * DateTime.MinValue in the entity and as database nulls on Update, and GetSchedule turns nulls
 * back into MinValue. Add relies on GetDataSet to find the key of the row it has just inserted.
 */
using System;
using System.Text;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;

namespace Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL
{
	/// <summary>
	/// 数据访问类:Schedule
	/// </summary>
	public class ScheduleAccessDAO:Engine.ScheduleDAO
	{
		/// <summary>
		/// 获取调度列表
		/// </summary>
		/// <param name="strWhere">查询条件</param>
		/// <returns>Schedule列表</returns>
		public override DataSet GetDataSet(string strWhere)
		{
			// The column list matches the one in GetSchedule, so rows from either path carry the
			// same fields.
			StringBuilder sSql = new StringBuilder();
			sSql.Append("select [ScheduleID],[ScheduleType],[ScheduleName],[ScheduleInterval],[ScheduleTime],[ScheduleStartDate],[ScheduleEndDate],[ScheduleCreateDate],[ValidUnit],[UnvalidUnit],[ScheduleStatus] ");
			sSql.Append(" FROM Schedule ");
			// strWhere is appended as raw SQL after "where", so callers must pass a complete
			// condition with any literals already quoted; an empty or blank string returns the
			// whole table, and null throws on Trim.
			if(strWhere.Trim()!="")
			{
				sSql.Append(" where "+strWhere);
			}
			OleDbHelper dbHelper = new OleDbHelper();
			return dbHelper.GetDataSet(sSql.ToString());
		}
		/// <summary>
		/// 添加调度
		/// </summary>
		/// <param name="schedule">schedule实体</param>
		public override void Add(Schedule schedule)
		{
			StringBuilder sSql = new StringBuilder();
			sSql.Append("insert into Schedule(");
			sSql.Append("[ScheduleType],[ScheduleName],[ScheduleInterval],[ScheduleTime],[ScheduleStartDate],[ScheduleEndDate],[ScheduleCreateDate],[ValidUnit],[UnvalidUnit],[ScheduleStatus])");
			sSql.Append(" values (");
			sSql.Append("@ScheduleType,@ScheduleName,@ScheduleInterval,@ScheduleTime,@ScheduleStartDate,@ScheduleEndDate,@ScheduleCreateDate,@ValidUnit,@UnvalidUnit,@ScheduleStatus);");
			// OleDb binds parameters by position rather than by name, so this array must stay in
			// the same order as the placeholders in the values list above.
			OleDbParameter[] parameters = {
					new OleDbParameter("@ScheduleType", OleDbType.Integer,4),
					new OleDbParameter("@ScheduleName", OleDbType.VarChar,50),
					new OleDbParameter("@ScheduleInterval", OleDbType.BigInt,8),
					new OleDbParameter("@ScheduleTime", OleDbType.VarChar,50),
					new OleDbParameter("@ScheduleStartDate", OleDbType.Date,8),
					new OleDbParameter("@ScheduleEndDate", OleDbType.Date,8),
					new OleDbParameter("@ScheduleCreateDate", OleDbType.Date,8),
					new OleDbParameter("@ValidUnit", OleDbType.VarChar,50),
					new OleDbParameter("@UnvalidUnit", OleDbType.VarChar,50),
					new OleDbParameter("@ScheduleStatus", OleDbType.Integer,4)};
			parameters[0].Value = schedule.ScheduleType;
			parameters[1].Value = schedule.ScheduleName;
			parameters[2].Value = schedule.ScheduleInterval;
			parameters[3].Value = schedule.ScheduleTime;
			// Unlike Update, Add stores DateTime.MinValue itself when a date is unset rather than
			// a database null.
			if (schedule.ScheduleStartDate.Equals(DateTime.MinValue))
			{
				parameters[4].Value = DateTime.MinValue;
			}
			else
			{
				parameters[4].Value = schedule.ScheduleStartDate;
			}
			if (schedule.ScheduleEndDate.Equals(DateTime.MinValue))
			{
				parameters[5].Value = DateTime.MinValue;
			}
			else
			{
				parameters[5].Value = schedule.ScheduleEndDate;
			}
			if (schedule.ScheduleCreateDate.Equals(DateTime.MinValue))
			{
				parameters[6].Value = DateTime.MinValue;
			}
			else
			{
				parameters[6].Value = schedule.ScheduleCreateDate;
			}
			parameters[7].Value = schedule.ValidUnit;
			parameters[8].Value = schedule.UnvalidUnit;
			parameters[9].Value = schedule.ScheduleStatus;

			OleDbHelper dbHelper = new OleDbHelper();
			dbHelper.ExecuteSql(sSql.ToString(), parameters);

			// Recovers the new row's key by selecting every row with the same type and name;
			// single quotes in the name are doubled so the SQL literal stays valid.
			DataSet ds=this.GetDataSet( " ScheduleType = "+schedule.ScheduleType
				+" And ScheduleName = '"+schedule.ScheduleName.Replace("'", "''")+"'");
			// Keeps the largest ScheduleID among the matches, e.g. rows with IDs 7 and 12 give 12;
			// if no row matches, ScheduleID is set to 0.
			long id=0;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				if(Convert.ToInt64(ds.Tables[0].Rows[i]["ScheduleID"])>id)
				{
					id=Convert.ToInt64(ds.Tables[0].Rows[i]["ScheduleID"]);
				}
			}
			schedule.ScheduleID=id;
		}
		/// <summary>
		/// 修改调度
		/// </summary>
		/// <param name="schedule">调度实体</param>
		public override void Update(Schedule schedule)
		{
			StringBuilder sSql = new StringBuilder();
			sSql.Append("update Schedule set ");
			sSql.Append("[ScheduleType]=@ScheduleType,[ScheduleName]=@ScheduleName,[ScheduleInterval]=@ScheduleInterval,[ScheduleTime]=@ScheduleTime,[ScheduleStartDate]=@ScheduleStartDate,[ScheduleEndDate]=@ScheduleEndDate,[ScheduleCreateDate]=@ScheduleCreateDate,[ValidUnit]=@ValidUnit,[UnvalidUnit]=@UnvalidUnit,[ScheduleStatus]=@ScheduleStatus");
			sSql.Append(" where ScheduleID=@ScheduleID ");
			// @ScheduleID comes last because the where clause holds the last placeholder in the
			// statement and OleDb matches parameters by position.
			OleDbParameter[] parameters = {
					new OleDbParameter("@ScheduleType", OleDbType.Integer,4),
					new OleDbParameter("@ScheduleName", OleDbType.VarChar,50),
					new OleDbParameter("@ScheduleInterval", OleDbType.BigInt,8),
					new OleDbParameter("@ScheduleTime", OleDbType.VarChar,50),
					new OleDbParameter("@ScheduleStartDate", OleDbType.Date,8),
					new OleDbParameter("@ScheduleEndDate", OleDbType.Date,8),
					new OleDbParameter("@ScheduleCreateDate", OleDbType.Date,8),
					new OleDbParameter("@ValidUnit", OleDbType.VarChar,50),
					new OleDbParameter("@UnvalidUnit", OleDbType.VarChar,50),
					new OleDbParameter("@ScheduleStatus", OleDbType.Integer,4),					
					new OleDbParameter("@ScheduleID", OleDbType.BigInt,8)};
			parameters[0].Value = schedule.ScheduleType;
			parameters[1].Value = schedule.ScheduleName;
			parameters[2].Value = schedule.ScheduleInterval;
			parameters[3].Value = schedule.ScheduleTime;
			// An unset date (DateTime.MinValue) is written as a database null, which GetSchedule
			// maps back to MinValue when reading.
			if (schedule.ScheduleStartDate.Equals(DateTime.MinValue))
			{
				parameters[4].Value = DBNull.Value;
			}
			else
			{
				parameters[4].Value = schedule.ScheduleStartDate;
			}
			if (schedule.ScheduleEndDate.Equals(DateTime.MinValue))
			{
				parameters[5].Value = DBNull.Value;
			}
			else
			{
				parameters[5].Value = schedule.ScheduleEndDate;
			}
			if (schedule.ScheduleCreateDate.Equals(DateTime.MinValue))
			{
				parameters[6].Value = DBNull.Value;
			}
			else
			{
				parameters[6].Value = schedule.ScheduleCreateDate;
			}
			parameters[7].Value = schedule.ValidUnit;
			parameters[8].Value = schedule.UnvalidUnit;
			parameters[9].Value = schedule.ScheduleStatus;
			parameters[10].Value = schedule.ScheduleID;

			OleDbHelper dbHelper = new OleDbHelper();
			dbHelper.ExecuteSql(sSql.ToString(), parameters);
		}
		/// <summary>
		/// 删除调度
		/// </summary>
		/// <param name="scheduleid">调度ID</param>
		public override void Delete(long scheduleid)
		{
			StringBuilder sSql = new StringBuilder();
			sSql.Append("delete from Schedule ");
			sSql.Append(" where ScheduleID=@ScheduleID ");
			// An ID that matches no row makes the delete change nothing.
			OleDbParameter[] parameters = {
					new OleDbParameter("@ScheduleID", OleDbType.BigInt,8)			};
			parameters[0].Value = scheduleid;

			OleDbHelper dbHelper = new OleDbHelper();
			dbHelper.ExecuteSql(sSql.ToString(), parameters);
		}
		/// <summary>
		/// 查询调度
		/// </summary>
		/// <param name="scheduleid">调度ID</param>
		public override Schedule GetSchedule(long scheduleid)
		{
			StringBuilder sSql = new StringBuilder();
			sSql.Append("select [ScheduleID],[ScheduleType],[ScheduleName],[ScheduleInterval],[ScheduleTime],[ScheduleStartDate],[ScheduleEndDate],[ScheduleCreateDate],[ValidUnit],[UnvalidUnit],[ScheduleStatus] from Schedule ");
			sSql.Append(" where ScheduleID=@ScheduleID ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@ScheduleID", OleDbType.BigInt,8)			};
			parameters[0].Value = scheduleid;
			Schedule schedule=new Schedule();
			OleDbHelper dbHelper = new OleDbHelper();
			DataSet dst=dbHelper.GetDataSet(sSql.ToString(), parameters);
			// Returns null rather than an empty entity when no row has this ID.
			if(dst.Tables[0].Rows.Count == 0)
			{
				return null;
			}
			// Each row overwrites the same entity, so if more than one row came back the last
			// one's values would remain.
			foreach(DataRow dr in dst.Tables[0].Rows)
			{
				schedule.ScheduleID=Convert.ToInt64(dr["ScheduleID"]);
				// The (int) unboxing needs the column to come back as a 32-bit integer; any other
				// numeric type throws InvalidCastException, unlike the Convert.ToInt64 calls used
				// for the long columns.
				schedule.ScheduleType=(int)dr["ScheduleType"];
				schedule.ScheduleName=dr["ScheduleName"].ToString();
				schedule.ScheduleInterval=Convert.ToInt64(dr["ScheduleInterval"]);
				schedule.ScheduleTime=dr["ScheduleTime"].ToString();
				// Database nulls become DateTime.MinValue, the same marker Add and Update treat as
				// an unset date.
				if(dr["ScheduleStartDate"].Equals(System.DBNull.Value))
				{
					schedule.ScheduleStartDate=DateTime.MinValue;
				}
				else
				{
					schedule.ScheduleStartDate=(DateTime)(dr["ScheduleStartDate"]);
				}
				if(dr["ScheduleEndDate"].Equals(System.DBNull.Value))
				{
					schedule.ScheduleEndDate=DateTime.MinValue;
				}
				else
				{
					schedule.ScheduleEndDate=(DateTime)(dr["ScheduleEndDate"]);
				}
				if(dr["ScheduleCreateDate"].Equals(System.DBNull.Value))
				{
					schedule.ScheduleCreateDate=DateTime.MinValue;
				}
				else
				{
					schedule.ScheduleCreateDate=(DateTime)(dr["ScheduleCreateDate"]);
				}
				schedule.ValidUnit=dr["ValidUnit"].ToString();
				schedule.UnvalidUnit=dr["UnvalidUnit"].ToString();
				schedule.ScheduleStatus=(int)dr["ScheduleStatus"];
			}
			return schedule;
		}
	}
}
