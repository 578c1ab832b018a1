using System;


namespace Rennonor.BrivoVan.ReportPlugInManagement.Tools
{
    /// <summary>
    /// 常量定义类
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// SqlConnection连接字符串
        /// </summary>
        public static readonly string SqlString = System.Configuration.ConfigurationSettings.AppSettings["SqlServerString"];
        /// <summary>
        /// 任务自动创建初始化值
        /// </summary>
        public static readonly DateTime TaskStartTimeInial = Convert.ToDateTime("09/09/2009");
    }
}
