/*
 * Stores and loads schedules in the Schedule table on SQL Server for the ScheduleDAO contract.
 * Each method builds its own SQL text and opens a fresh SqlService on Constant.SqlString, so calls
 * share no state. Add inserts a row and copies the new identity back into the entity, Update
 * rewrites every column by ScheduleID, Delete removes by ID and GetSchedule rebuilds one entity.
 * The three date fields travel in a fixed form: DateTime.MinValue in the entity, null in the
 * table.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;

namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
	/// <summary>
	/// 数据访问类:Schedule
	/// </summary>
	public class ScheduleMSSQLDAO:Engine.ScheduleDAO
	{
		/// <summary>
		/// 获取调度列表
		/// </summary>
		/// <param name="strWhere">查询条件</param>
		/// <returns>Schedule列表</returns>
		public override DataSet GetDataSet(string strWhere)
		{
			StringBuilder sSql = new StringBuilder();
			sSql.Append("select [ScheduleID],[ScheduleType],[ScheduleName],[ScheduleInterval],[ScheduleTime],[ScheduleStartDate],[ScheduleEndDate],[ScheduleCreateDate],[ValidUnit],[UnvalidUnit],[ScheduleStatus] ");
			sSql.Append(" FROM Schedule ");
			// An empty or blank filter lists every schedule. A null filter throws here, and any
			// other text is appended verbatim as the where clause.
			if(strWhere.Trim()!="")
			{
				sSql.Append(" where "+strWhere);
			}
			// A new SqlService per call opens and closes its own connection; the filter is sent
			// with no parameters.
			SqlService sqlHelper = new SqlService();
			sqlHelper.ConnectionString = Constant.SqlString;
			return sqlHelper.ExecuteSqlDataSet(sSql.ToString());
		}
		/// <summary>
		/// 添加调度
		/// </summary>
		/// <param name="schedule">schedule实体</param>
		public override void Add(Schedule schedule)
		{
			// Inserts every column but ScheduleID and, after the call, sets schedule.ScheduleID
			// from the output parameter, so the caller's object changes.
			StringBuilder sSql = new StringBuilder();
			sSql.Append("insert into Schedule(");
			sSql.Append("[ScheduleType],[ScheduleName],[ScheduleInterval],[ScheduleTime],[ScheduleStartDate],[ScheduleEndDate],[ScheduleCreateDate],[ValidUnit],[UnvalidUnit],[ScheduleStatus])");
			sSql.Append(" values (");
			sSql.Append("@ScheduleType,@ScheduleName,@ScheduleInterval,@ScheduleTime,@ScheduleStartDate,@ScheduleEndDate,@ScheduleCreateDate,@ValidUnit,@UnvalidUnit,@ScheduleStatus);");
			// Runs in the same batch as the insert: @@identity holds the identity value made in
			// this session, and the select assigns it to @inputID once per Schedule row, always
			// the same value.
			sSql.Append("Select @inputID = @@identity From Schedule;");
			// The new ID comes back in the output parameter, the last element of the array.
			SqlParameter identity = new SqlParameter("@inputID", SqlDbType.BigInt);
			// Without Output direction SqlClient would not copy the value back after execution.
			identity.Direction = ParameterDirection.Output;
			// Indexes 0 to 9 follow the column list; a new input parameter must go before
			// identity.
			SqlParameter[] parameters = {
					new SqlParameter("@ScheduleType", SqlDbType.Int,4),
					new SqlParameter("@ScheduleName", SqlDbType.VarChar,50),
					new SqlParameter("@ScheduleInterval", SqlDbType.BigInt,8),
					new SqlParameter("@ScheduleTime", SqlDbType.VarChar,50),
					new SqlParameter("@ScheduleStartDate", SqlDbType.DateTime,8),
					new SqlParameter("@ScheduleEndDate", SqlDbType.DateTime,8),
					new SqlParameter("@ScheduleCreateDate", SqlDbType.DateTime,8),
					new SqlParameter("@ValidUnit", SqlDbType.VarChar,50),
					new SqlParameter("@UnvalidUnit", SqlDbType.VarChar,50),
					new SqlParameter("@ScheduleStatus", SqlDbType.Int,4),
					identity};
			parameters[0].Value = schedule.ScheduleType;
			parameters[1].Value = schedule.ScheduleName;
			parameters[2].Value = schedule.ScheduleInterval;
			parameters[3].Value = schedule.ScheduleTime;
			// DateTime.MinValue marks an unset date and is sent as a SQL null, as in Update.
			if (schedule.ScheduleStartDate.Equals(DateTime.MinValue))
			{
				parameters[4].Value = System.Data.SqlTypes.SqlDateTime.Null;
			}
			else
			{
				parameters[4].Value = schedule.ScheduleStartDate;
			}
			if (schedule.ScheduleEndDate.Equals(DateTime.MinValue))
			{
				parameters[5].Value = System.Data.SqlTypes.SqlDateTime.Null;
			}
			else
			{
				parameters[5].Value = schedule.ScheduleEndDate;
			}
			if (schedule.ScheduleCreateDate.Equals(DateTime.MinValue))
			{
				parameters[6].Value = System.Data.SqlTypes.SqlDateTime.Null;
			}
			else
			{
				parameters[6].Value = schedule.ScheduleCreateDate;
			}
			// ValidUnit and UnvalidUnit are sent as at most 50 characters; a longer string is cut
			// to 50.
			parameters[7].Value = schedule.ValidUnit;
			parameters[8].Value = schedule.UnvalidUnit;
			parameters[9].Value = schedule.ScheduleStatus;

			SqlService sqlHelper = new SqlService();
			sqlHelper.ConnectionString = Constant.SqlString;
			// ExecuteSql fills the output parameter's Value before it returns and then clears the
			// command's collection, so the array still holds the parameter.
			sqlHelper.ExecuteSql(sSql.ToString(), parameters);

			// For example, if the insert is given identity 42, the last Value is a boxed long 42
			// and ScheduleID becomes 42; a null there would make this cast throw.
			schedule.ScheduleID=(long)parameters[parameters.Length-1].Value;
		}
		/// <summary>
		/// 修改调度
		/// </summary>
		/// <param name="schedule">调度实体</param>
		public override void Update(Schedule schedule)
		{
			// Overwrites every column of the row with schedule.ScheduleID, including
			// ScheduleCreateDate, with the entity's current values.
			StringBuilder sSql = new StringBuilder();
			sSql.Append("update Schedule set ");
			sSql.Append("[ScheduleType]=@ScheduleType,[ScheduleName]=@ScheduleName,[ScheduleInterval]=@ScheduleInterval,[ScheduleTime]=@ScheduleTime,[ScheduleStartDate]=@ScheduleStartDate,[ScheduleEndDate]=@ScheduleEndDate,[ScheduleCreateDate]=@ScheduleCreateDate,[ValidUnit]=@ValidUnit,[UnvalidUnit]=@UnvalidUnit,[ScheduleStatus]=@ScheduleStatus");
			sSql.Append(" where ScheduleID=@ScheduleID ");
			// Same order as in Add, minus the output parameter, with ScheduleID last at index 10
			// for the where clause.
			SqlParameter[] parameters = {
					new SqlParameter("@ScheduleType", SqlDbType.Int,4),
					new SqlParameter("@ScheduleName", SqlDbType.VarChar,50),
					new SqlParameter("@ScheduleInterval", SqlDbType.BigInt,8),
					new SqlParameter("@ScheduleTime", SqlDbType.VarChar,50),
					new SqlParameter("@ScheduleStartDate", SqlDbType.DateTime,8),
					new SqlParameter("@ScheduleEndDate", SqlDbType.DateTime,8),
					new SqlParameter("@ScheduleCreateDate", SqlDbType.DateTime,8),
					new SqlParameter("@ValidUnit", SqlDbType.VarChar,50),
					new SqlParameter("@UnvalidUnit", SqlDbType.VarChar,50),
					new SqlParameter("@ScheduleStatus", SqlDbType.Int,4),					
					new SqlParameter("@ScheduleID", SqlDbType.BigInt,8)};
			parameters[0].Value = schedule.ScheduleType;
			parameters[1].Value = schedule.ScheduleName;
			parameters[2].Value = schedule.ScheduleInterval;
			parameters[3].Value = schedule.ScheduleTime;
			// An unset date, meaning DateTime.MinValue, is written as a database null here.
			// GetSchedule maps null back to MinValue.
			if (schedule.ScheduleStartDate.Equals(DateTime.MinValue))
			{
				parameters[4].Value = System.Data.SqlTypes.SqlDateTime.Null;
			}
			else
			{
				parameters[4].Value = schedule.ScheduleStartDate;
			}
			if (schedule.ScheduleEndDate.Equals(DateTime.MinValue))
			{
				parameters[5].Value = System.Data.SqlTypes.SqlDateTime.Null;
			}
			else
			{
				parameters[5].Value = schedule.ScheduleEndDate;
			}
			if (schedule.ScheduleCreateDate.Equals(DateTime.MinValue))
			{
				parameters[6].Value = System.Data.SqlTypes.SqlDateTime.Null;
			}
			else
			{
				parameters[6].Value = schedule.ScheduleCreateDate;
			}
			parameters[7].Value = schedule.ValidUnit;
			parameters[8].Value = schedule.UnvalidUnit;
			parameters[9].Value = schedule.ScheduleStatus;
			parameters[10].Value = schedule.ScheduleID;

			SqlService sqlHelper = new SqlService();
			sqlHelper.ConnectionString = Constant.SqlString;
			// The affected-row count is discarded, so an unknown ScheduleID updates nothing and
			// raises no error.
			sqlHelper.ExecuteSql(sSql.ToString(), parameters);
		}
		/// <summary>
		/// 删除调度
		/// </summary>
		/// <param name="scheduleid">调度ID</param>
		public override void Delete(long scheduleid)
		{
			// Deletes by ID only; a missing row affects zero rows and is not reported.
			StringBuilder sSql = new StringBuilder();
			sSql.Append("delete from Schedule ");
			sSql.Append(" where ScheduleID=@ScheduleID ");
			SqlParameter[] parameters = {
					new SqlParameter("@ScheduleID", SqlDbType.BigInt,8)			};
			parameters[0].Value = scheduleid;

			SqlService sqlHelper = new SqlService();
			sqlHelper.ConnectionString = Constant.SqlString;
			sqlHelper.ExecuteSql(sSql.ToString(), parameters);
		}
		/// <summary>
		/// 查询调度
		/// </summary>
		/// <param name="scheduleid">调度ID</param>
		public override Schedule GetSchedule(long scheduleid)
		{
			StringBuilder sSql = new StringBuilder();
			// Reads the same eleven columns as GetDataSet, but binds the ID as a parameter instead
			// of appending text.
			sSql.Append("select [ScheduleID],[ScheduleType],[ScheduleName],[ScheduleInterval],[ScheduleTime],[ScheduleStartDate],[ScheduleEndDate],[ScheduleCreateDate],[ValidUnit],[UnvalidUnit],[ScheduleStatus] from Schedule ");
			sSql.Append(" where ScheduleID=@ScheduleID ");
			SqlParameter[] parameters = {
					new SqlParameter("@ScheduleID", SqlDbType.BigInt,8)			};
			parameters[0].Value = scheduleid;
			// Built before the query, but returned only when a row exists.
			Schedule schedule=new Schedule();
			SqlService sqlHelper = new SqlService();
			sqlHelper.ConnectionString = Constant.SqlString;
			DataSet dst=sqlHelper.ExecuteSqlDataSet(sSql.ToString(), parameters);
			// A missing ID returns null rather than an empty entity.
			if(dst.Tables[0].Rows.Count == 0)
			{
				return null;
			}
			// The filter is on ScheduleID, so at most one row is expected. If more arrive, the
			// last row's values win.
			foreach(DataRow dr in dst.Tables[0].Rows)
			{
				// Convert.ToInt64 accepts any integer column type, unlike the direct casts used
				// for ScheduleType and ScheduleStatus.
				schedule.ScheduleID=Convert.ToInt64(dr["ScheduleID"]);
				// A direct cast needs the column to come back as a 32-bit integer, or it throws
				// InvalidCastException. A null in this column throws as well.
				schedule.ScheduleType=(int)dr["ScheduleType"];
				// A database null in a text column becomes an empty string through ToString, not
				// null.
				schedule.ScheduleName=dr["ScheduleName"].ToString();
				// Convert.ToInt64 on a database null throws InvalidCastException, so
				// ScheduleInterval must hold a value.
				schedule.ScheduleInterval=Convert.ToInt64(dr["ScheduleInterval"]);
				schedule.ScheduleTime=dr["ScheduleTime"].ToString();
				// A null date becomes DateTime.MinValue, the same marker Update turns back into
				// null.
				if(dr["ScheduleStartDate"].Equals(System.DBNull.Value))
				{
					schedule.ScheduleStartDate=DateTime.MinValue;
				}
				else
				{
					// A non-null value must be a DateTime, which a datetime column supplies.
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
				// Read with a direct int cast, as ScheduleType is, so it needs an Int column and a
				// non-null value.
				schedule.ScheduleStatus=(int)dr["ScheduleStatus"];
			}
			return schedule;
		}
	}
}
