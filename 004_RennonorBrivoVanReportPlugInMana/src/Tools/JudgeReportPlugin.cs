/*
 * Checks whether the report plug-in's OID table CollectOIDInfomation holds any rows, using the
 * database kind named by the EnumDataModel app setting. The dispatcher compares that setting with
 * the MSSQL and Access enum names, ignoring case, and calls the matching variant; any other value
 * gives false.
 */
using System;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using System.Data;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using System.Configuration;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
    public class JudgeReportPlugin
    {
        /// <summary>
        /// 判断报表插件数据库(CollectOIDInfomation)中是否存在记录
        /// </summary>
        /// <returns>
        /// true:存在,false:不存在
        /// </returns>
        public static bool JudgeReportDatabase()
        {
            string myRead = "";
            // The setting must be present, because a missing key leaves myRead null and the
            // ToUpper calls then throw.
            myRead = System.Configuration.ConfigurationSettings.AppSettings["EnumDataModel"];     
            if (EnumDataModel.MSSQL.ToString().ToUpper().Equals(myRead.ToUpper()))
            {
                return JudgeReportDatabase_MSSQL();
            }
            else if (EnumDataModel.Access.ToString().ToUpper().Equals(myRead.ToUpper()))
            {
                return JudgeReportDatabase_Access();
            }
            else
                return false;
        }
        public static bool JudgeReportDatabase_Access()
        {
            bool isExist = false;
            DataSet myDataSet = null;            
            string sqlSearchStr = "SELECT * From CollectOIDInfomation";
            // Any exception from the query is caught and reported as false, so false means either
            // an empty table or a failed read.
            try
            {
                OleDbHelper myOleDbHelper = new OleDbHelper();
                myDataSet = myOleDbHelper.GetDataSet(sqlSearchStr);
                // A null DataSet and an empty first table both count as no records.
                if (myDataSet != null && myDataSet.Tables[0].Rows.Count > 0)
                {
                    isExist = true;
                }               
            }
            catch (Exception e)
            {
                string errorMessage = e.Message;
            }
            return isExist;
        }
        public static bool JudgeReportDatabase_MSSQL()
        {
            bool isExist = false;
            DataSet myDataSet = null;            
            string sqlSearchStr = "SELECT * From CollectOIDInfomation";
            // Same check as the Access variant, run against SQL Server through Constant.SqlString;
            // errors likewise end as false.
            try
            {
                SqlService mycom = new SqlService();
                mycom.ConnectionString = Constant.SqlString;
                myDataSet = mycom.ExecuteSqlDataSet(sqlSearchStr);
                if (myDataSet != null && myDataSet.Tables[0].Rows.Count > 0)
                {
                    isExist = true;
                }
            }
            catch (Exception e)
            {
                string errorMessage = e.Message;
            }
            return isExist;
        }
    }
}
