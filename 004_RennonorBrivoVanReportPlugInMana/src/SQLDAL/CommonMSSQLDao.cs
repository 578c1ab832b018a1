/*
 * Runs SQL text on SQL Server for the CommonDao contract, using a new SqlService per call aimed at
 * Constant.SqlString and returning its affected-row count.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;

namespace Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL
{
    public class CommonMSSQLDao : CommonDao
    {
        public override int ExecuteSql(string SQLString)
        {
            SqlService sqlservice = new SqlService();
            sqlservice.ConnectionString = Constant.SqlString;
            return sqlservice.ExecuteSql(SQLString);
        }

        /// <summary>
        /// A null array is passed on as null, so the statement runs with no parameters; a wrong
        /// element type throws InvalidCastException in ConvertAll before any connection opens.
        /// </summary>
        public override int ExecuteSql(String SQLString, DbParameter[] cmdParms)
        {
            SqlService sqlservice = new SqlService();
            sqlservice.ConnectionString = Constant.SqlString;
            // Each element must be a SqlParameter, as OleDbHelper needs OleDbParameter.
            return sqlservice.ExecuteSql(SQLString, cmdParms == null ? null : Array.ConvertAll(cmdParms, p => (SqlParameter)p));
        }
    }
}
