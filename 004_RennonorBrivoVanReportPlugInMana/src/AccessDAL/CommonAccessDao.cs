/*
 * Routes both CommonDao ExecuteSql overrides to a new OleDbHelper on each call. This lets Access
 * statements run with or without a DbParameter array, and it returns the helper's integer result
 * unchanged.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;

using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;

namespace Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL
{
    public class CommonAccessDao : CommonDao
    {
        public override int ExecuteSql(string SQLString)
        {
            OleDbHelper helper = new OleDbHelper();
            return helper.ExecuteSql(SQLString);
        }

        public override int ExecuteSql(String SQLString, DbParameter[] cmdParms)
        {
            OleDbHelper helper = new OleDbHelper();
            return helper.ExecuteSql(SQLString, cmdParms);
        }
    }
}
