/*
 * Runs SQL against an Access database file whose folder is read from the registry. Each call opens
 * its own OleDbConnection and releases it through using blocks. One group of methods takes plain
 * SQL text; the other takes DbParameter arrays and sets up its command through PrepareCommand. The
 * two ExecuteSqlTransaction overloads run a batch on one connection and commit only if every
 * statement succeeds. The GetReader methods hand back an open reader that closes its connection
 * when closed, and the GetDataSet methods fill a table named "ds".
 */
using System;
using System.Data;
using System.Collections;
using System.Data.OleDb;
using System.Data.Common;
namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
    /// <summary>
    /// 访问数据库助手类
    /// </summary>
    public class OleDbHelper
    {
        /// <summary>
        /// The constructor always overwrites this AppSettings value with the registry-based string.
        /// After construction, only the ConnectionString setter changes which database later calls
        /// reach.
        /// </summary>
        protected string connectionString = System.Configuration.ConfigurationSettings.AppSettings["AccessString"];
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public OleDbHelper()
        {
            // The data file is found through the App Paths entry of BrivoVanNMS.exe under HKLM; if
            // the key or the "path" value is missing, the constructor throws a
            // NullReferenceException.
            Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\BrivoVanNMS.exe");
            string path = registryKey.GetValue("path").ToString();
            // Example: a path value of C:\BrivoVan gives Data Source=C:\BrivoVan\dvision3.mdb. The Jet
            // 4.0 provider is 32-bit only, so the process must run as x86.
            connectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + path + "\\dvision3.mdb";
        }


        #region 基本方法
        /// 执行SQL语句，返回影响的记录数
        public int ExecuteSql(string SQLString)
        {
            // The using blocks dispose the command and connection on every exit. The catch below
            // handles only OleDbException, closing early and rethrowing; other exceptions pass
            // through with the same disposal.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        int rows = cmd.ExecuteNonQuery();
                        return rows;
                    }
                    catch (OleDbException e)
                    {
                        connection.Close();
                        connection.Dispose();
                        throw e;
                    }
                }
            }
        }

        /// 执行多条SQL语句，实现数据库事务。
        public bool ExecuteSqlTransaction(ArrayList SQLStringList)
        {
            // Every statement runs on one connection inside one transaction, committed only after
            // the last succeeds; the method returns true or throws, never false.
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    // The open happens outside the try, so a connection failure throws before any
                    // transaction exists.
                    conn.Open();
                    cmd.Connection = conn;
                    OleDbTransaction tx = conn.BeginTransaction();
                    cmd.Transaction = tx;
                    try
                    {
                        for (int n = 0; n < SQLStringList.Count; n++)
                        {
                            string strsql = SQLStringList[n].ToString();
                            // Entries whose trimmed text is shorter than two characters are
                            // skipped; for example " ; " trims to ";" and is not executed.
                            if (strsql.Trim().Length > 1)
                            {
                                cmd.CommandText = strsql;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        tx.Commit();
                        return true;
                    }
                    catch (OleDbException E)
                    {
                        // Only an OleDbException triggers the explicit rollback; any other
                        // exception leaves through the using blocks without it.
                        tx.Rollback();
                        conn.Close();
                        conn.Dispose();
                        throw E;
                    }
                }
            }
        }

        /// 执行一条计算查询结果语句，返回查询结果（object）。
        public object GetScalar(string SQLString)
        {

            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        object obj = cmd.ExecuteScalar();
                        // Both an empty result (ExecuteScalar gives null) and a SQL NULL value
                        // come back as null, so callers cannot tell them apart.
                        if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                        {
                            return null;
                        }
                        else
                        {
                            return obj;
                        }
                    }
                    catch (OleDbException e)
                    {
                        connection.Close();
                        connection.Dispose();
                        throw e;
                    }
                }
            }
        }

        /// 执行查询语句，返回OleDbDataReader
        public OleDbDataReader GetReader(string strSQL)
        {
            // The connection is not in a using block because the returned reader owns it:
            // CommandBehavior.CloseConnection closes the connection when the caller closes or
            // disposes the reader.
            OleDbConnection connection = new OleDbConnection(connectionString);
            OleDbCommand cmd = new OleDbCommand(strSQL, connection);
            try
            {
                connection.Open();
                OleDbDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                return myReader;
            }
            catch (OleDbException e)
            {
                connection.Close();
                connection.Dispose();
                throw e;
            }

        }

        /// 执行查询语句，返回DataSet
        public DataSet GetDataSet(string SQLString)
        {
            // Fill copies the rows into the DataSet, so the result stays usable after the
            // connection is closed and disposed.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                DataSet ds = new DataSet();
                try
                {
                    connection.Open();
                    OleDbDataAdapter adapter = new OleDbDataAdapter(SQLString, connection);
                    adapter.Fill(ds, "ds");
                    connection.Close();
                }
                catch (OleDbException ex)
                {
                    connection.Close();
                    connection.Dispose();
                    throw ex;
                }
                return ds;
            }
        }
        #endregion

        #region 执行带参数的SQL语句
        /// 执行SQL语句，返回影响的记录数
        public int ExecuteSql(string SQLString, params DbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    try
                    {
                        PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                        int rows = cmd.ExecuteNonQuery();
                        // Clearing detaches the parameter objects from this command. An
                        // OleDbParameter can belong to only one parameter collection at a time, so
                        // without this the same instances could not be added to another command.
                        cmd.Parameters.Clear();
                        return rows;
                    }
                    catch (OleDbException e)
                    {
                        connection.Close();
                        connection.Dispose();
                        throw e;
                    }

                }
            }
        }

        /// 执行多条SQL语句，实现数据库事务。
        public bool ExecuteSqlTransaction(Hashtable SQLStringList)
        {
            // Each entry's key is the OleDbParameter array and its value is the SQL text.
            // Hashtable enumeration does not follow insertion order, so the statements run in no
            // fixed sequence; the whole set still commits or rolls back together.
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                conn.Open();
                using (OleDbTransaction tx = conn.BeginTransaction())
                {
                    using (OleDbCommand cmd = new OleDbCommand())
                    {
                        try
                        {
                            //循环
                            foreach (DictionaryEntry myDE in SQLStringList)
                            {
                                string cmdText = myDE.Value.ToString();
                                // A key that is not an OleDbParameter[] throws
                                // InvalidCastException, which the OleDbException catch does not
                                // handle.
                                OleDbParameter[] cmdParms = (OleDbParameter[])myDE.Key;
                                PrepareCommand(cmd, conn, tx, cmdText, cmdParms);

                                int val = cmd.ExecuteNonQuery();
                                // Cleared before the next entry because the one command object is
                                // reused for every statement.
                                cmd.Parameters.Clear();


                            }
                            tx.Commit();
                            return true;
                        }
                        catch (OleDbException e)
                        {
                            tx.Rollback();
                            conn.Close();
                            conn.Dispose();
                            throw e;
                        }
                    }
                }
            }
        }

        /// 执行一条计算查询结果语句，返回查询结果（object）。
        public object GetScalar(string SQLString, params DbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    try
                    {
                        PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                        object obj = cmd.ExecuteScalar();
                        // Cleared only on success; if ExecuteScalar throws, the parameters stay
                        // attached to this command.
                        cmd.Parameters.Clear();
                        if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                        {
                            return null;
                        }
                        else
                        {
                            return obj;
                        }
                    }
                    catch (OleDbException e)
                    {
                        connection.Close();
                        connection.Dispose();
                        throw e;
                    }
                }
            }
        }

        /// 执行查询语句，返回OleDbDataReader
        public OleDbDataReader GetReader(string SQLString, params DbParameter[] cmdParms)
        {
            // Like the text-only GetReader, the returned reader owns the connection through
            // CloseConnection, and the caller must close it.
            OleDbConnection connection = new OleDbConnection(connectionString);
            OleDbCommand cmd = new OleDbCommand();

            try
            {
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                OleDbDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return myReader;

            }
            catch (OleDbException e)
            {
                connection.Close();
                connection.Dispose();
                throw e;
            }
        }

        /// 执行查询语句，返回DataSet
        public DataSet GetDataSet(string SQLString, params DbParameter[] cmdParms)
        {
            // PrepareCommand opens the connection before Fill, and Fill leaves an already-open
            // connection open, so the connection closes only when the using block ends.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                OleDbCommand cmd = new OleDbCommand();

                // This call sits outside the try, so an open failure propagates directly, with the
                // using block still disposing the connection.
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                {

                    DataSet ds = new DataSet();
                    try
                    {
                        adapter.Fill(ds, "ds");
                        cmd.Parameters.Clear();

                    }
                    catch (OleDbException ex)
                    {
                        connection.Close();
                        connection.Dispose();
                        throw ex;
                    }
                    return ds;
                }
            }
        }


        /// <summary>
        /// Shared setup for every parameterized method. It opens the connection only if it is not
        /// already open, so the transaction overload can call it repeatedly on one connection, and
        /// it binds the transaction only when one is given.
        /// </summary>
        private void PrepareCommand(OleDbCommand cmd, OleDbConnection conn, OleDbTransaction trans, string cmdText, DbParameter[] cmdParms)
        {

            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {


                // Each DbParameter is cast to OleDbParameter, so another provider's parameter type
                // throws InvalidCastException; a null array adds no parameters.
                foreach (OleDbParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }

        #endregion


    }
}
