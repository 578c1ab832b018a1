/*
 * Supplies the Access-backed DAO classes behind the abstract DataFactory interface. A single
 * instance is created once in a static readonly field and handed out by GetInstance.
 * DataFactory.CreateFactory returns that instance for both the Access and Config data models. The
 * factory holds no other state: each Get...DAO call constructs a new DAO object, so callers never
 * share DAO instances through it.
 */
using Rennonor.BrivoVan.ReportPlugInManagement.AccessDAL;

namespace Rennonor.BrivoVan.ReportPlugInManagement.Engine
{
	/// <summary>
    /// Access数据工厂类
	/// </summary>
    public class AccessFactory : Engine.DataFactory
    {
        #region construct

        /// <summary>
        /// The constructor is private, so the static field holds the only instance.
        /// </summary>
        private AccessFactory() { }

        #endregion
        #region public method
        /// <summary> 
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static AccessFactory GetInstance()
        {
            // Returns the same object on every call; the runtime creates it before the first read
            // of _instance.
            return _instance;
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CollectDataDAO GetCollectDataDAO()
        {
            // A new DAO is built on every call, and nothing is cached.
            return new CollectDataAccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CollectOIDInfomationDAO GetCollectOIDInfomationDAO()
        {
            return new CollectOIDInfomationAccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.SubmapDAO GetSubmapDAO()
        {
            return new SubmapAccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.DeviceDAO GetDeviceDAO()
        {
            return new DeviceAccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.Interface1DAO GetInterface1DAO()
        {
            return new Interface1AccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.DomainRightDAO GetDomainRightDAO()
        {
            return new DomainRightAccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CollectorDAO GetCollectorDAO()
        {
            // CollectorAccessDAO itself comes back to this factory in DeleteAllByCollector,
            // through DataFactory.CreateFactory with the Access model.
            return new CollectorAccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CollectorGroupDAO GetCollectorGroupDAO()
        {
            return new CollectorGroupAccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CollectOIDThresholdDAO GetCollectOIDThresholdDAO()
        {
            return new CollectOIDThresholdAccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.ScheduleDAO GetScheduleDAO()
        {
            return new ScheduleAccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.TaskDAO GetTaskDAO()
        {
            return new TaskAccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.SystemEventLogDAO GetSystemEventLogDAO()
        {
            return new SystemEventLogAccessDAO();
        }
        /// <summary>
        /// 获取数据访问类
        /// </summary>
        /// <returns></returns>
        public override Engine.CommonDao GetCommonDao()
        {
            // CollectorAccessDAO.DeleteAllByCollector runs its delete statements through the
            // object returned here.
            return new CommonAccessDao();
        }
        #endregion
        #region private member

        /// <summary>
        /// Initialized once during type initialization with the private constructor; readonly keeps
        /// it from being replaced.
        /// </summary>
        private static readonly AccessFactory _instance = new AccessFactory();

        #endregion
	}
}
