/*
 * Supplies the SQL Server-backed DAO classes behind the abstract DataFactory interface, mirroring
 * AccessFactory with MSSQL implementations. One instance lives in a static readonly field and is
 * returned by GetInstance. DataFactory.CreateFactory hands it out when the data model is MSSQL,
 * including when the EnumDataModel app setting names it. Each Get...DAO call builds a fresh DAO
 * object, so the factory keeps no state besides its own instance.
 */
using Rennonor.BrivoVan.ReportPlugInManagement.SQLDAL;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary> 
    /// SQL数据工厂类
	/// </summary>
    public class MSSQLFactory : Engine.DataFactory
    {
        #region construct

        /// <summary>
        /// The constructor is private, so _instance stays the only MSSQLFactory.
        /// </summary>
        private MSSQLFactory() { }

        #endregion
        #region public method
        /// <summary> 
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static MSSQLFactory GetInstance()
        {
            // Returns the same object on every call.
            return _instance;
        }

        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CollectDataDAO GetCollectDataDAO()
        {
            // Nothing is cached: every call returns a new DAO.
            return new CollectDataMSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CollectOIDInfomationDAO GetCollectOIDInfomationDAO()
        {
            return new CollectOIDInfomationMSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.SubmapDAO GetSubmapDAO()
        {
            return new SubmapMSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.DeviceDAO GetDeviceDAO()
        {
            return new DeviceMSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.Interface1DAO GetInterface1DAO()
        {
            return new Interface1MSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.DomainRightDAO GetDomainRightDAO()
        {
            return new DomainRightMSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CollectorDAO GetCollectorDAO()
        {
            return new CollectorMSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CollectorGroupDAO GetCollectorGroupDAO()
        {
            return new CollectorGroupMSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CollectOIDThresholdDAO GetCollectOIDThresholdDAO()
        {
            return new CollectOIDThresholdMSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.ScheduleDAO GetScheduleDAO()
        {
            return new ScheduleMSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.TaskDAO GetTaskDAO()
        {
            return new TaskMSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.SystemEventLogDAO GetSystemEventLogDAO()
        {
            return new SystemEventLogMSSQLDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CommonDao GetCommonDao()
        {
            // This is the SQL Server counterpart of AccessFactory.GetCommonDao, which callers use
            // to run SQL text directly.
            return new CommonMSSQLDao();
        }
        #endregion

        #region private member

        /// <summary>
        /// Created once during type initialization through the private constructor.
        /// </summary>
        private static readonly MSSQLFactory _instance = new MSSQLFactory();

        #endregion
	}
}
