/*
 * Static helpers for report plug-ins: finding this host's IPv4 address, deciding whether a device
 * type can be judged, and looking up the SNMP OID IDs that apply to a device for a given report
 * module. GetOIDList reads CollectOIDInfomation through the DataFactory DAO. It shortens the
 * device's type name with deleteFomation and picks the matching rows with CheckTypeName, so both
 * private helpers serve that lookup.
 */
using System;
using System.Data;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using System.Net;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
    public class CommonTool
    {
        /// <summary>
        /// 获取本机IP地址
        /// </summary>

        public static string GetLocalIP()
        {
            IPAddress[] LocalIPs = Dns.GetHostAddresses(Dns.GetHostName());
            string LocalIP = "";
            for (int i = 0; i < LocalIPs.Length; i++)
            {
                string strIPAddress = LocalIPs[i].ToString();
                if (strIPAddress.Length > 0)
                {
                    //根据“.”的个数判断是不是IP地址, 除掉IPV6（IsIPv6LinkLocal的）过来的情况
                    string[] result = strIPAddress.Split('.');
                    if (result.Length > 3)
                    {
                        LocalIP = strIPAddress;
                        break;
                    }
                }
            }
            return LocalIP;
        }
        /// <summary>
        /// 判断是否有权限可进行设备判断
        /// </summary>
        public static bool CanJudgeDeviceType(Device device)
        {
            bool result = true;
            // Only the submap comparison lowercases TypeName; the other two names must match
            // exactly, case included.
            if (device.TypeName.ToLower().Equals(EnumCannotJudgeDeviceType.submap.ToString())
                || device.TypeName.Equals(EnumCannotJudgeDeviceType.gensnmpdevice.ToString())
                || device.TypeName.Equals(EnumCannotJudgeDeviceType.nonsnmpdevice.ToString()))
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// 获取某设备类型相关的SNMP命令列表信息
        /// </summary>
        public static long[] GetOIDList(Device device,EnumReportModuleType reportModuleType)
        {
            DataFactory dataFactory = DataFactory.CreateFactory();
            CollectOIDInfomationDAO dao = dataFactory.GetCollectOIDInfomationDAO();
            // Selects System-type OIDs whose Meaning equals the report module's enum name, written
            // as a quoted string literal.
            DataSet dataSet = dao.GetDataSet("OIDType = " + (int)EnumOIDType.System + " And Meaning = '" + reportModuleType + "'");
            if (dataSet == null || dataSet.Tables[0].Rows.Count == 0)
            {
                return new long[0];
            }
            DataTable dataTable = dataSet.Tables[0];
            DataRow[] dataRowArray = null;
            // Writes the shortened name back into the caller's Device, so device.TypeName stays
            // changed after this method returns.
            device.TypeName = deleteFomation(device.TypeName);
            // Known DGS families use a fixed family pattern. For example, "DGS-3426P" becomes
            // "DGS3426", contains "dgs34", and matches rows whose RelateDeviceType contains DGS34.
            // Any other type uses its shortened name as the LIKE pattern.
            if (CheckTypeName(device.TypeName, EnumReportDeviceType.DGS34.ToString()))
            {
                dataRowArray = dataTable.Select("RelateDeviceType like '%DGS34%'");
            }
            else if (CheckTypeName(device.TypeName, EnumReportDeviceType.DGS36.ToString()))
            {
                dataRowArray = dataTable.Select("RelateDeviceType like '%DGS36%'");
            }
            else if (CheckTypeName(device.TypeName, EnumReportDeviceType.DGS3100.ToString()))
            {
                dataRowArray = dataTable.Select("RelateDeviceType like '%DGS3100%'");
            }
            else
                dataRowArray = dataTable.Select("RelateDeviceType like '%" + device.TypeName + "%'");
            if (dataRowArray.Length == 0)
            {
                return new long[0];
            }
            long[] oidArray = new long[dataRowArray.Length];
            for (int i = 0; i < dataRowArray.Length; i++)
            {
                // Convert.ToInt64 accepts whatever numeric type the ID column holds.
                oidArray[i] = Convert.ToInt64(dataRowArray[i]["ID"]);
            }
            return oidArray;
        }
        private static string deleteFomation(string inputString)
        {
            // Drops only the first '-' and then cuts the name to at most seven characters:
            // "DES-3028-28P" becomes "DES3028-28P" and then "DES3028".
            string result = inputString;
            if (inputString.IndexOf('-') >= 0)
            {
                int index = inputString.IndexOf('-');
                result = inputString.Substring(0, index) + inputString.Substring(index + 1);
            }
            if (result.Length > 7)
            {
                result = result.Substring(0, 7);
            }
            return result;
        }
        private static bool CheckTypeName(string typeName, string compareClause)
        {
            bool result = false;
            // Case-insensitive substring test that is true when compareClause appears anywhere in
            // typeName.
            if (typeName.ToLower().IndexOf(compareClause.ToLower()) >= 0)
            {
                result = true;
            }
            return result;
        }
    }
}
