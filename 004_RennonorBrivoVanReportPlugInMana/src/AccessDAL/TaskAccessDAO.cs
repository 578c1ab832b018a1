/*
 * Stores and loads Task entities in the Task table, creating a new OleDbHelper for every call.
 * GetDataSet lists tasks joined to Schedule, so each row also carries that schedule's
 * ScheduleType, while GetTask reads one Task row by TaskID without the join. Add, Update and
 * Delete bind OleDb parameters by position. On the four date fields, DateTime.MinValue on the
 * entity stands for a database null in both directions. Add learns the new TaskID by querying
 * GetDataSet for the same TaskName and TaskType and keeping the largest TaskID found.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;

namespace Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL
{
	/// <summary>
	/// 数据层Access的数据库读取访问类
    /// </summary>
    public class TaskAccessDAO : TaskDAO
    {
        #region TaskDAO成员
        /// <summary>
        /// 得到一个对象实体的数据集合
        /// </summary>
        /// <param name="strWhere">筛选条件表达式</param>
        /// <returns></returns>
        public override System.Data.DataSet GetDataSet(string strWhere)
        {
            // The comma join with a.ScheduleID = b.ScheduleID works as an inner join. A task whose
            // ScheduleID has no Schedule row is left out here, even though GetTask still finds it.
            StringBuilder strSql = new StringBuilder();
            // ScheduleID is qualified with a. because it exists in both tables. Any further column
            // that also exists in Schedule needs a prefix too, or the name becomes ambiguous.
            strSql.Append("Select [TaskID],[TaskName],[TaskType],[CollectorGroupID],[Application],[ApplicationPath],[ApplicationPara],a.[ScheduleID],[TaskStartDate],[TaskEndDate],[TaskNextRunDate],[TaskCreateDate],[TaskStatus],b.[ScheduleType]");
            strSql.Append(" From Task a, Schedule b");
            strSql.Append(" Where a.ScheduleID = b.ScheduleID");
            // strWhere is joined with And, so it must be a bare condition and may use the a. and
            // b. aliases. A blank string returns every joined row, and a null string throws on
            // Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" And " + strWhere);
            }
            OleDbHelper dbHelper = new OleDbHelper();
            return dbHelper.GetDataSet(strSql.ToString());
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="task">Task实体类</param>
        public override void Add(Task task)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Task(");
            strSql.Append("[TaskName],[TaskType],[CollectorGroupID],[Application],[ApplicationPath],[ApplicationPara],[ScheduleID],[TaskStartDate],[TaskEndDate],[TaskNextRunDate],[TaskCreateDate],[TaskStatus])");
            strSql.Append(" values (");
            strSql.Append("@TaskName,@TaskType,@CollectorGroupID,@Application,@ApplicationPath,@ApplicationPara,@ScheduleID,@TaskStartDate,@TaskEndDate,@TaskNextRunDate,@TaskCreateDate,@TaskStatus);");
            // The order of this array must match the placeholders in the VALUES clause, because
            // OleDb ignores the parameter names when it binds them.
            OleDbParameter[] parameters = {
					new OleDbParameter("@TaskName", OleDbType.VarChar,50),
					new OleDbParameter("@TaskType", OleDbType.Integer,4),
					new OleDbParameter("@CollectorGroupID", OleDbType.BigInt,8),
					new OleDbParameter("@Application", OleDbType.VarChar,50),
					new OleDbParameter("@ApplicationPath", OleDbType.VarChar,200),
					new OleDbParameter("@ApplicationPara", OleDbType.VarChar,200),
					new OleDbParameter("@ScheduleID", OleDbType.BigInt,8),
					new OleDbParameter("@TaskStartDate", OleDbType.Date,8),
					new OleDbParameter("@TaskEndDate", OleDbType.Date,8),
					new OleDbParameter("@TaskNextRunDate", OleDbType.Date,8),
					new OleDbParameter("@TaskCreateDate", OleDbType.Date,8),
					new OleDbParameter("@TaskStatus", OleDbType.Integer,4)};
            parameters[0].Value = task.TaskName;
            parameters[1].Value = task.TaskType;
            parameters[2].Value = task.CollectorGroupID;
            parameters[3].Value = task.Application;
            parameters[4].Value = task.ApplicationPath;
            parameters[5].Value = task.ApplicationPara;
            parameters[6].Value = task.ScheduleID;
            // A DateTime.MinValue date is written as a database null, as Update writes it. GetTask
            // reads it back as MinValue.
            if (task.TaskStartDate.Equals(DateTime.MinValue))
            {
                parameters[7].Value = DBNull.Value;
            }
            else
            {
                parameters[7].Value = task.TaskStartDate;
            }
            if (task.TaskEndDate.Equals(DateTime.MinValue))
            {
                parameters[8].Value = DBNull.Value;
            }
            else
            {
                parameters[8].Value = task.TaskEndDate;
            }
            if (task.TaskNextRunDate.Equals(DateTime.MinValue))
            {
                parameters[9].Value = DBNull.Value;
            }
            else
            {
                parameters[9].Value = task.TaskNextRunDate;
            }
            if (task.TaskCreateDate.Equals(DateTime.MinValue))
            {
                parameters[10].Value = DBNull.Value;
            }
            else
            {
                parameters[10].Value = task.TaskCreateDate;
            }
            parameters[11].Value = task.TaskStatus;

            OleDbHelper dbHelper = new OleDbHelper();
            dbHelper.ExecuteSql(strSql.ToString(), parameters);
            // Single quotes in TaskName are doubled and null becomes an empty string, so Daily'CPU
            // with type 1 gives TaskName = 'Daily''CPU' And TaskType = 1. Because GetDataSet joins
            // Schedule, the new row is found only if its ScheduleID exists in Schedule. Otherwise
            // TaskID becomes 0.
            DataSet ds = GetDataSet(" TaskName = '" + (task.TaskName ?? "").Replace("'", "''") + "' And TaskType = " + task.TaskType);
            // Takes the largest TaskID among the matches. Existing rows 3 and 7 with the same name
            // and type, plus a new row 12, yield 12. No match leaves 0.
            long maxid = 0;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (Convert.ToInt64(ds.Tables[0].Rows[i]["TaskID"]) > maxid)
                {
                    maxid = Convert.ToInt64(ds.Tables[0].Rows[i]["TaskID"]);
                }
            }
            task.TaskID = maxid;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="task">Task实体类</param>
        public override void Update(Task task)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Task set ");
            strSql.Append("[TaskName]=@TaskName,[TaskType]=@TaskType,[CollectorGroupID]=@CollectorGroupID,[Application]=@Application,[ApplicationPath]=@ApplicationPath,[ApplicationPara]=@ApplicationPara,[ScheduleID]=@ScheduleID,[TaskStartDate]=@TaskStartDate,[TaskEndDate]=@TaskEndDate,[TaskNextRunDate]=@TaskNextRunDate,[TaskCreateDate]=@TaskCreateDate,[TaskStatus]=@TaskStatus");
            strSql.Append(" where TaskID=@TaskID ");
            // @TaskID comes last to line up with the WHERE placeholder after the SET list.
            // Parameters are positional, so it cannot move.
            OleDbParameter[] parameters = {
					new OleDbParameter("@TaskName", OleDbType.VarChar,50),
					new OleDbParameter("@TaskType", OleDbType.Integer,4),
					new OleDbParameter("@CollectorGroupID", OleDbType.BigInt,8),
					new OleDbParameter("@Application", OleDbType.VarChar,50),
					new OleDbParameter("@ApplicationPath", OleDbType.VarChar,200),
					new OleDbParameter("@ApplicationPara", OleDbType.VarChar,200),
					new OleDbParameter("@ScheduleID", OleDbType.BigInt,8),
					new OleDbParameter("@TaskStartDate", OleDbType.Date,8),
					new OleDbParameter("@TaskEndDate", OleDbType.Date,8),
					new OleDbParameter("@TaskNextRunDate", OleDbType.Date,8),
					new OleDbParameter("@TaskCreateDate", OleDbType.Date,8),
					new OleDbParameter("@TaskStatus", OleDbType.Integer,4),
					new OleDbParameter("@TaskID", OleDbType.BigInt,8)};
            parameters[0].Value = task.TaskName;
            parameters[1].Value = task.TaskType;
            parameters[2].Value = task.CollectorGroupID;
            parameters[3].Value = task.Application;
            parameters[4].Value = task.ApplicationPath;
            parameters[5].Value = task.ApplicationPara;
            parameters[6].Value = task.ScheduleID;
            // This null handling mirrors Add, and GetTask reads the nulls back. A change to the
            // sentinel must be made in all three places, or an empty date will stop
            // round-tripping.
            if (task.TaskStartDate.Equals(DateTime.MinValue))
            {
                parameters[7].Value = DBNull.Value;
            }
            else
            {
                parameters[7].Value = task.TaskStartDate;
            }
            if (task.TaskEndDate.Equals(DateTime.MinValue))
            {
                parameters[8].Value = DBNull.Value;
            }
            else
            {
                parameters[8].Value = task.TaskEndDate;
            }
            if (task.TaskNextRunDate.Equals(DateTime.MinValue))
            {
                parameters[9].Value = DBNull.Value;
            }
            else
            {
                parameters[9].Value = task.TaskNextRunDate;
            }
            if (task.TaskCreateDate.Equals(DateTime.MinValue))
            {
                parameters[10].Value = DBNull.Value;
            }
            else
            {
                parameters[10].Value = task.TaskCreateDate;
            }
            parameters[11].Value = task.TaskStatus;
            // The key is bound from the entity, so an entity whose TaskID is still 0, as Add
            // leaves it when no row matches, updates only a row that has TaskID 0.
            parameters[12].Value = task.TaskID;

            OleDbHelper dbHelper = new OleDbHelper();
            dbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="taskid">任务ID</param>
        public override void Delete(Int64 taskid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Task ");
            strSql.Append(" where TaskID=@TaskID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@TaskID", OleDbType.BigInt,8)			};
            // Only the Task row is removed. The Schedule row it refers to is not touched by this
            // statement.
            parameters[0].Value = taskid;

            OleDbHelper dbHelper = new OleDbHelper();
            dbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        /// <param name="taskid">任务ID</param>
        /// <returns></returns>
        public override Task GetTask(Int64 taskid)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike GetDataSet, this query has no join, so ScheduleType is not read and a task
            // with no matching Schedule row is still returned.
            strSql.Append("select [TaskID],[TaskName],[TaskType],[CollectorGroupID],[Application],[ApplicationPath],[ApplicationPara],[ScheduleID],[TaskStartDate],[TaskEndDate],[TaskNextRunDate],[TaskCreateDate],[TaskStatus] from Task ");
            strSql.Append(" where TaskID=@TaskID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@TaskID", OleDbType.BigInt,8)			};
            parameters[0].Value = taskid;
            Task model = new Task();
            OleDbHelper dbHelper = new OleDbHelper();
            DataSet ds = dbHelper.GetDataSet(strSql.ToString(), parameters);

            // Returns null when no row has the TaskID, so callers must test the result before
            // using it.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            else
            {
                // If several rows matched, the fields of the last row win, because each pass
                // overwrites the same model.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    model.TaskID = Convert.ToInt64(row["TaskID"]);
                    model.TaskName = row["TaskName"].ToString();
                    // The int casts on TaskType and TaskStatus need Int32 columns and throw on
                    // DBNull. Text columns turn a null into an empty string through ToString.
                    model.TaskType = (int)row["TaskType"];
                    // Convert.ToInt64 accepts either an Int32 or an Int64 column value but throws
                    // when the column is DBNull.
                    model.CollectorGroupID = Convert.ToInt64(row["CollectorGroupID"]);
                    model.Application = row["Application"].ToString();
                    model.ApplicationPath = row["ApplicationPath"].ToString();
                    model.ApplicationPara = row["ApplicationPara"].ToString();
                    model.ScheduleID = Convert.ToInt64(row["ScheduleID"]);
                    // Each null date becomes DateTime.MinValue, which Add and Update write back as
                    // null. Loading a task and saving it unchanged therefore keeps its empty dates
                    // empty.
                    if (row["TaskStartDate"].Equals(DBNull.Value))
                    {
                        model.TaskStartDate = DateTime.MinValue;
                    }
                    else
                    {
                        model.TaskStartDate = (DateTime)row["TaskStartDate"];
                    }
                    if (row["TaskEndDate"].Equals(DBNull.Value))
                    {
                        model.TaskEndDate = DateTime.MinValue;
                    }
                    else
                    {
                        model.TaskEndDate = (DateTime)row["TaskEndDate"];
                    }
                    if (row["TaskNextRunDate"].Equals(DBNull.Value))
                    {
                        model.TaskNextRunDate = DateTime.MinValue;
                    }
                    else
                    {
                        model.TaskNextRunDate = (DateTime)row["TaskNextRunDate"];
                    }
                    if (row["TaskCreateDate"].Equals(DBNull.Value))
                    {
                        model.TaskCreateDate = DateTime.MinValue;
                    }
                    else
                    {
                        model.TaskCreateDate = (DateTime)row["TaskCreateDate"];
                    }
                    // A DBNull in TaskStatus throws here, after all the other fields have been
                    // set.
                    model.TaskStatus = (int)row["TaskStatus"];
                }
                return model;
            }
        }

        #endregion  
    }
}
