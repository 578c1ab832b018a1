using System;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
    /// <summary>
    /// Summary description for DataFactory.
    /// </summary>
    public abstract class DataFactory
    {
        /// <summary>
        /// Get Collect Data DAO
        /// </summary>
        /// <returns></returns>
        public abstract CollectDataDAO GetCollectDataDAO();
        /// <summary>
        /// Get Collect OID Infomation DAO
        /// </summary>
        /// <returns></returns>
        public abstract CollectOIDInfomationDAO GetCollectOIDInfomationDAO();
        /// <summary>
        /// Get Submap DAO
        /// </summary>
        /// <returns></returns>
        public abstract SubmapDAO GetSubmapDAO();
        /// <summary>
        /// Get Device DAO
        /// </summary>
        /// <returns></returns>
        public abstract DeviceDAO GetDeviceDAO();
        /// <summary>
        /// Get Interface1 DAO
        /// </summary>
        /// <returns></returns>
        public abstract Interface1DAO GetInterface1DAO();
        /// <summary>
        /// Get Domain Right DAO
        /// </summary>
        /// <returns></returns>
        public abstract DomainRightDAO GetDomainRightDAO();
        /// <summary>
        /// Get Collector DAO
        /// </summary>
        /// <returns></returns>
        public abstract CollectorDAO GetCollectorDAO();
        /// <summary>
        /// Get Collector Group DAO
        /// </summary>
        /// <returns></returns>
        public abstract CollectorGroupDAO GetCollectorGroupDAO();
        /// <summary>
        /// Get Collect OID Threshold DAO
        /// </summary>
        /// <returns></returns>
        public abstract CollectOIDThresholdDAO GetCollectOIDThresholdDAO();
        /// <summary>
        /// Get Schedule DAO
        /// </summary>
        /// <returns></returns>
        public abstract ScheduleDAO GetScheduleDAO();
        /// <summary>
        /// Get Task DAO
        /// </summary>
        /// <returns></returns>
        public abstract TaskDAO GetTaskDAO();
        /// <summary>
        /// Get System Event Log DAO
        /// </summary>
        /// <returns></returns>
        public abstract SystemEventLogDAO GetSystemEventLogDAO();
        /// <summary>
        /// Get Common Dao
        /// </summary>
        /// <returns></returns>
        public abstract CommonDao GetCommonDao();
        /// <summary>
        /// Create Factory
        /// </summary>
        /// <returns></returns>
        public static DataFactory CreateFactory()
        {
            string dataModel = "";
            // A missing key counts as an empty string. The comparison ignores case, so "mssql" and
            // "MSSQL" both select SQL Server.
            dataModel = System.Configuration.ConfigurationSettings.AppSettings["EnumDataModel"] ?? "";
            DataFactory factory = null;
            if (EnumDataModel.MSSQL.ToString().ToUpper().Equals(dataModel.ToUpper()))
            {
                factory = CreateFactory(EnumDataModel.MSSQL);
            }
            else if (EnumDataModel.MySQL.ToString().ToUpper().Equals(dataModel.ToUpper()))
            {
                factory = CreateFactory(EnumDataModel.MySQL);
            }
            else if (EnumDataModel.Access.ToString().ToUpper().Equals(dataModel.ToUpper()))
            {
                factory = CreateFactory(EnumDataModel.Access);
            }
            else
            {
                factory = CreateFactory(EnumDataModel.Access);
            }
            return factory;
        }
        /// <summary>
        /// Create Factory
        /// </summary>
        /// <param name="dataModel"></param>
        /// <returns></returns>
        public static DataFactory CreateFactory(EnumDataModel dataModel)
        {
            DataFactory basedal = null;
            switch (dataModel)
            {
                case EnumDataModel.MSSQL:
                    basedal = MSSQLFactory.GetInstance();
                    break;
                case EnumDataModel.Access:
                    basedal = AccessFactory.GetInstance();
                    break;
                // The Config model shares the Access factory.
                case EnumDataModel.Config:
                    basedal = AccessFactory.GetInstance();
                    break;
            }
            return basedal;
        }
    }
}
