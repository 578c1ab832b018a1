/*
 * Wraps SqlClient calls: each execute method opens a new SqlConnection on connectionString, runs
 * one command and disposes it, so no connection outlives a call. Text commands go through
 * ExecuteSql or ExecuteSqlDataSet with an optional parameter array, while stored procedures take
 * parameters queued by AddParameter, which ExecuteSP consumes. PrepareCommand is the shared step
 * that opens the connection and attaches parameters.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
    /// <summary>
    /// SQL Server数据库助手类
    /// </summary>
    public class SqlService
    {
        /// <summary>
        /// Callers set this to Constant.SqlString, or to a string of their own.
        /// </summary>
        protected string connectionString = Constant.SqlString;
        /// <summary>
        /// Parameters gathered by AddParameter for the next ExecuteSP.
        /// </summary>
        private ArrayList procedureParameters = new ArrayList();
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        #region 基本方法
        /// 执行SQL语句，返回影响的记录数
        public int ExecuteSql(string SQLString)
        {
            // Passing null means no parameters; PrepareCommand skips the null array.
            return ExecuteSql(SQLString, null);
        }

        /// 执行查询语句，返回DataSet
        public DataSet ExecuteSqlDataSet(string SQLString)
        {
            return ExecuteSqlDataSet(SQLString, null);
        }
        #endregion

        #region 执行带参数的SQL语句
        /// 执行SQL语句，返回影响的记录数；输出参数在返回时已填好
        public int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            // The using blocks close the connection and dispose the command even when execution
            // throws.
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    PrepareCommand(cmd, connection, SQLString, CommandType.Text, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    // The parameters are released so that the caller can use them again.
                    cmd.Parameters.Clear();
                    return rows;
                }
            }
        }

        /// 执行查询语句，返回DataSet
        public DataSet ExecuteSqlDataSet(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    PrepareCommand(cmd, connection, SQLString, CommandType.Text, cmdParms);
                    // Fill runs the command on the already open connection and leaves it open; the
                    // outer using closes it.
                    using (SqlDataAdapter command = new SqlDataAdapter(cmd))
                    {
                        DataSet ds = new DataSet();
                        // The result table is named "ds", and callers read it as Tables[0].
                        command.Fill(ds, "ds");
                        cmd.Parameters.Clear();
                        return ds;
                    }
                }
            }
        }
        #endregion

        #region 存储过程
        /// 为下一次ExecuteSP增加一个参数
        public void AddParameter(SqlParameter parameter)
        {
            // Parameters pile up across calls until ExecuteSP runs; AddParameter itself sends
            // nothing.
            procedureParameters.Add(parameter);
        }

        /// 执行存储过程，带上AddParameter加入的参数，返回影响的记录数
        public int ExecuteSP(string procedureName)
        {
            // The queued parameters are copied and the list emptied before the call, so a failed
            // ExecuteSP still leaves the next call starting with no parameters.
            SqlParameter[] cmdParms = (SqlParameter[])procedureParameters.ToArray(typeof(SqlParameter));
            procedureParameters.Clear();
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    PrepareCommand(cmd, connection, procedureName, CommandType.StoredProcedure, cmdParms);
                    int rows = cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return rows;
                }
            }
        }
        #endregion

        private void PrepareCommand(SqlCommand cmd, SqlConnection conn, string cmdText, CommandType cmdType, SqlParameter[] cmdParms)
        {
            // A freshly created connection is closed, so it is opened here; an already open one is
            // reused as it is.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.CommandType = cmdType;
            // A null array adds nothing, so the command runs unparameterised.
            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }
    }
}
