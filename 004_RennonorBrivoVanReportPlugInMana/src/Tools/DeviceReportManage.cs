/*
 * Builds the device report by joining Device, Resource1 and Interface1 on DeviceID and returns the
 * result as a DataSet. GetDeviceReportData reads the EnumDataModel app setting and dispatches to
 * the SQL Server or the Access variant. Both variants run identical query text, through SqlService
 * or OleDbHelper. Callers may pass an extra condition, which is ANDed onto the join.
 */
using System;
using System.Data;
using System.Configuration;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
    public class DeviceReportManage
    {
        /// <summary>
        /// 得到设备报表查询结果
        /// </summary>
        public static DataSet GetDeviceReportData(string whereClause)
        {
            string enumDataModel = "";
            enumDataModel = ConfigurationSettings.AppSettings["EnumDataModel"];
            // Both sides are upper-cased, so a setting of "mssql" also selects this branch. If the
            // key is missing, AppSettings returns null and ToUpper throws NullReferenceException.
            if (((EnumDataModel.MSSQL).ToString().ToUpper()).Equals(enumDataModel.ToUpper()))
            {
                return GetMSSQLDeviceReportData(whereClause);
            }
            if (((EnumDataModel.Access).ToString().ToUpper()).Equals(enumDataModel.ToUpper()))
            {
                return GetAccessDeviceReportData(whereClause);
            }
            // Any other setting value returns null rather than throwing.
            return null;
        }

        /// <summary>
        /// 得到设备报表查询结果
        /// </summary>
        public static DataSet GetAccessDeviceReportData(string whereClause)
        {
            DataSet reportDataSet = null;
            // This is an implicit inner join, so a device appears once per matching Resource1 and
            // Interface1 pair. For example, 2 resources and 3 interfaces give 6 rows, and a device
            // lacking either is left out.
            string sql = "Select a.DeviceID, a.TypeName, b.Firmware, c.IPAddr, b.ResNum From Device a, Resource1 b, Interface1 c Where a.DeviceID = b.DeviceID And a.DeviceID = c.DeviceID";
            // whereClause must be a complete condition written against the aliases a, b and c. An
            // empty string adds nothing, and null throws on Length.
            if (whereClause.Length > 0)
            {
                sql = sql + " And " + whereClause;
            }
            OleDbHelper helper = new OleDbHelper();
            reportDataSet = helper.GetDataSet(sql);
            return reportDataSet;
        }


      

        /// <summary>
        /// 得到设备报表查询结果
        /// </summary>
        public static DataSet GetMSSQLDeviceReportData(string whereClause)
        {
            DataSet reportDataSet = null;
            // Same join and filter rule as the Access variant; only the executing helper differs.
            string sql = "Select a.DeviceID, a.TypeName, b.Firmware, c.IPAddr, b.ResNum From Device a, Resource1 b, Interface1 c Where a.DeviceID = b.DeviceID And a.DeviceID = c.DeviceID";
            if (whereClause.Length > 0)
            {
                sql = sql + " And " + whereClause;
            }
            SqlService helper = new SqlService();
            helper.ConnectionString = Constant.SqlString;
            reportDataSet = helper.ExecuteSqlDataSet(sql);
            return reportDataSet;

        }
        
    }
}
