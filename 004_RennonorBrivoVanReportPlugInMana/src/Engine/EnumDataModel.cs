namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
    /// <summary>
    /// 数据模型
    /// </summary>
    public enum EnumDataModel
    {
        /// <summary>
        /// MSSQL
        /// </summary>
        MSSQL = 1,
        /// <summary>
        /// MySQL
        /// </summary>
        MySQL = 2,
        /// <summary>
        /// Access
        /// </summary>
        Access = 3,
        /// <summary>
        /// Config
        /// </summary>
        Config = 4
    }
}
