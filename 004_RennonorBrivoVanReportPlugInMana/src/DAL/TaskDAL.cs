/*
 * Reads, inserts, updates and deletes rows of the Task table through SqlService. Each method
 * creates its own SqlService, points it at Constant.SqlString and runs a single statement. On the
 * Task entity, DateTime.MinValue stands for a NULL date column. Add and Update turn that value
 * into SqlDateTime.Null, and GetTask turns DBNull back into it, so an unset date keeps the same
 * meaning in both directions. GetDataSet returns raw rows filtered by a condition the caller
 * builds, while the other methods bind their values as typed parameters.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.DAL
{
	/// <summary>
	/// 数据访问类:TaskDAL
	/// </summary>
	public class TaskDAL
	{
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet  GetDataSet(string strWhere){
			// The selected column list is the same one GetTask uses.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [TaskID],[TaskName],[CollectorGroupID],[ScheduleID],[TaskStartDate],[TaskEndDate],[TaskNextRunDate],[TaskCreateDate],[TaskStatus] ");
			strSql.Append(" FROM Task ");
			// strWhere is appended verbatim after "where", so it must be a complete SQL condition.
			// An empty or whitespace-only string returns every row, and a null string throws at
			// Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// A fresh SqlService is built per call, and TaskDAL itself has no fields, so nothing
			// carries over between calls.
			SqlService DB=new SqlService();
			DB.ConnectionString = Constant.SqlString;
			return DB.ExecuteSqlDataSet(strSql.ToString());
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(ReportPlugInManagement.DataEntity.Task task)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into Task(");
			// TaskID is not among the inserted columns, so whatever task.TaskID holds is ignored
			// here.
			strSql.Append("[TaskName],[CollectorGroupID],[ScheduleID],[TaskStartDate],[TaskEndDate],[TaskNextRunDate],[TaskCreateDate],[TaskStatus])");
			strSql.Append(" values (");
			strSql.Append("@TaskName,@CollectorGroupID,@ScheduleID,@TaskStartDate,@TaskEndDate,@TaskNextRunDate,@TaskCreateDate,@TaskStatus)");



			// The order of this array fixes the indexes used below: 0 is TaskName and 7 is
			// TaskStatus.
			SqlParameter[] parameters = {
				new SqlParameter("@TaskName", SqlDbType.VarChar,50),
				new SqlParameter("@CollectorGroupID", SqlDbType.BigInt,8),
				new SqlParameter("@ScheduleID", SqlDbType.BigInt,8),
				new SqlParameter("@TaskStartDate", SqlDbType.DateTime,8),
				new SqlParameter("@TaskEndDate", SqlDbType.DateTime,8),
				new SqlParameter("@TaskNextRunDate", SqlDbType.DateTime,8),
				new SqlParameter("@TaskCreateDate", SqlDbType.DateTime,8),
				new SqlParameter("@TaskStatus", SqlDbType.Int,4)};
			parameters[0].Value = task.TaskName;
			parameters[1].Value = task.CollectorGroupID;
			parameters[2].Value = task.ScheduleID;
            // DateTime.MinValue means "no date". For example, a task whose TaskStartDate was never
            // assigned holds default(DateTime), which equals MinValue, so it is stored as NULL
            // rather than as year 1, which also lies outside the SQL datetime range.
            if (task.TaskStartDate.Equals(DateTime.MinValue))
            {
                parameters[3].Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else
            {
                parameters[3].Value = task.TaskStartDate;
            }
            if (task.TaskEndDate.Equals(DateTime.MinValue))
            {
                parameters[4].Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else
            {
                parameters[4].Value = task.TaskEndDate;
            }
            if (task.TaskNextRunDate.Equals(DateTime.MinValue))
            {
                parameters[5].Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else
            {
                parameters[5].Value = task.TaskNextRunDate;
            }
            if (task.TaskCreateDate.Equals(DateTime.MinValue))
            {
                parameters[6].Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else
            {
                parameters[6].Value = task.TaskCreateDate;
            }	
			parameters[7].Value = task.TaskStatus;
			SqlService DB=new SqlService();
			DB.ConnectionString = Constant.SqlString;	
			// No generated key is read back, so task.TaskID is left as it was.
			DB.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(ReportPlugInManagement.DataEntity.Task task)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Task set ");
			strSql.Append("[TaskName]=@TaskName,[CollectorGroupID]=@CollectorGroupID,[ScheduleID]=@ScheduleID,[TaskStartDate]=@TaskStartDate,[TaskEndDate]=@TaskEndDate,[TaskNextRunDate]=@TaskNextRunDate,[TaskCreateDate]=@TaskCreateDate,[TaskStatus]=@TaskStatus");
			// Only the row whose TaskID equals task.TaskID is changed, and nothing here checks
			// whether any row matched.
			strSql.Append(" where TaskID=@TaskID ");



			// TaskID takes index 0, which shifts every other parameter one place later than in
			// Add; for example, TaskStatus is index 8 here but 7 there.
			SqlParameter[] parameters = {
				new SqlParameter("@TaskID", SqlDbType.BigInt,8),
				new SqlParameter("@TaskName", SqlDbType.VarChar,50),
				new SqlParameter("@CollectorGroupID", SqlDbType.BigInt,8),
				new SqlParameter("@ScheduleID", SqlDbType.BigInt,8),
				new SqlParameter("@TaskStartDate", SqlDbType.DateTime,8),
				new SqlParameter("@TaskEndDate", SqlDbType.DateTime,8),
				new SqlParameter("@TaskNextRunDate", SqlDbType.DateTime,8),
				new SqlParameter("@TaskCreateDate", SqlDbType.DateTime,8),
				new SqlParameter("@TaskStatus", SqlDbType.Int,4)};
			parameters[0].Value = task.TaskID;
			parameters[1].Value = task.TaskName;
			parameters[2].Value = task.CollectorGroupID;
			parameters[3].Value = task.ScheduleID;
			// This is the same MinValue-to-NULL mapping as in Add, so both writers store an unset
			// date the same way.
			if (task.TaskStartDate.Equals(DateTime.MinValue))
            {
                parameters[4].Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else
            {
                parameters[4].Value = task.TaskStartDate;
            }
			if (task.TaskEndDate.Equals(DateTime.MinValue))
            {
                parameters[5].Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else
            {
                parameters[5].Value = task.TaskEndDate;
            }
			if (task.TaskNextRunDate.Equals(DateTime.MinValue))
            {
                parameters[6].Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else
            {
                parameters[6].Value = task.TaskNextRunDate;
            }
			if (task.TaskCreateDate.Equals(DateTime.MinValue))
            {
                parameters[7].Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else
            {
                parameters[7].Value = task.TaskCreateDate;
            }
			parameters[8].Value = task.TaskStatus;
			SqlService DB=new SqlService();
			DB.ConnectionString = Constant.SqlString;	
			DB.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(long taskid)
		{
			
			StringBuilder strSql=new StringBuilder();
			// A TaskID that does not exist simply matches no rows.
			strSql.Append("delete Task ");
			strSql.Append(" where TaskID=@TaskID ");

			SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.BigInt,8)			};
			parameters[0].Value = taskid;

			SqlService DB=new SqlService();
			DB.ConnectionString = Constant.SqlString;
			DB.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public ReportPlugInManagement.DataEntity.Task GetTask(long taskid)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [TaskID],[TaskName],[CollectorGroupID],[ScheduleID],[TaskStartDate],[TaskEndDate],[TaskNextRunDate],[TaskCreateDate],[TaskStatus] from Task ");
			strSql.Append(" where TaskID=@TaskID ");

			SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.BigInt,8)			};
			parameters[0].Value = taskid;

			// The entity is created before the query runs. When no row matches, it is discarded
			// and null is returned, so callers must check for null.
			ReportPlugInManagement.DataEntity.Task task = new ReportPlugInManagement.DataEntity.Task();
			SqlService DB=new SqlService();
			DB.ConnectionString = Constant.SqlString;
			DataSet ds=DB.ExecuteSqlDataSet(strSql.ToString(),parameters);
		
			if(ds.Tables[0].Rows.Count==0)
			{
				return null;
			}
			else
			{
				// Every returned row is copied into the same object, so if several rows came back,
				// the last row's values would remain.
				foreach(DataRow row in ds.Tables[0].Rows)
				{

					// These direct casts need non-null columns of the exact boxed type. A DBNull,
					// or a value not stored as long (or int for TaskStatus), throws
					// InvalidCastException.
					task.TaskID = (long)row["TaskID"];

					// ToString on DBNull gives an empty string, so a NULL name reads as "" rather
					// than null.
					task.TaskName = row["TaskName"].ToString();

					task.CollectorGroupID = (long)row["CollectorGroupID"];

					task.ScheduleID = (long)row["ScheduleID"];

					// A NULL date comes back as DateTime.MinValue, the inverse of the mapping in
					// Add and Update, so a task read here and passed to Update keeps its NULL
					// dates NULL.
					if(row["TaskStartDate"].Equals(System.DBNull.Value)) 
						task.TaskStartDate = DateTime.MinValue;
               		else
					task.TaskStartDate =(DateTime)row["TaskStartDate"];

					if(row["TaskEndDate"].Equals(System.DBNull.Value)) 
						task.TaskEndDate = DateTime.MinValue;
               		else
					task.TaskEndDate =(DateTime)row["TaskEndDate"];

					if(row["TaskNextRunDate"].Equals(System.DBNull.Value)) 
						task.TaskNextRunDate = DateTime.MinValue;
               		else
					task.TaskNextRunDate =(DateTime)row["TaskNextRunDate"];

					if(row["TaskCreateDate"].Equals(System.DBNull.Value)) 
						task.TaskCreateDate = DateTime.MinValue;
               		else
					task.TaskCreateDate =(DateTime)row["TaskCreateDate"];

					task.TaskStatus = (int)row["TaskStatus"];
					
				

				}


				return task;
			}
		}
	}
}
