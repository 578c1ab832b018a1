/*
 * Drives CollectorService's passes against a live database and SNMP agent through StartedService,
 * which calls OnStart and OnStop itself and reaches the private Work, timer1_Elapsed,
 * serviceTaskList and timer1 by reflection. Most tests write their rows with AddCollectorTask
 * before constructing the service, because the constructor's OnStart runs the first pass at once,
 * and then poll with WaitFor until the task reaches status 2. Each test stops the service so that
 * its timer does not outlive it.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using Rennonor.BrivoVan.ReportCollectorService;
using Rennonor.BrivoVan.ReportPlugInManagement.Cache;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Xunit;

namespace ReportPlugIn.Tests
{
    /// <summary>The service as mono-service starts and stops it, with OnStart's first pass.</summary>
    internal class StartedService : CollectorService
    {
        /// <summary>
        /// OnStart has run the first pass by the time the constructor returns, which is why a due
        /// task is already in Running right after construction.
        /// </summary>
        public StartedService() { OnStart(new string[0]); }
        public void Pass() { Call("Work"); }
        /// <summary>
        /// Invokes timer1_Elapsed with a null sender and null event arguments, as a timer tick
        /// would, without waiting for the interval.
        /// </summary>
        public void Tick() { typeof(CollectorService).GetMethod("timer1_Elapsed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, new object[] { null, null }); }
        /// <summary>
        /// serviceTaskList is keyed by task ID, which is how the tests look up a started task.
        /// </summary>
        public Hashtable Running { get { return (Hashtable)Field("serviceTaskList"); } }
        public System.Timers.Timer Timer { get { return (System.Timers.Timer)Field("timer1"); } }
        /// <summary>
        /// The new modifier hides the inherited Stop, so a test's Stop goes straight to OnStop.
        /// </summary>
        public new void Stop() { OnStop(); }
        /// <summary>
        /// Lookups go through typeof(CollectorService) rather than GetType(), because reflection on
        /// the derived StartedService does not return the base class's private members. A renamed
        /// member makes GetMethod or GetField return null, and the call then throws.
        /// </summary>
        private void Call(string method) { typeof(CollectorService).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null); }
        private object Field(string name) { return typeof(CollectorService).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this); }
    }

    /// <summary>
    /// The collector service's passes against the SQL Server stand-in and snmpd on 127.0.0.1:161.
    /// </summary>
    [Collection("Database")]
    public class CollectorServiceTests
    {
        private readonly DataFactory factory = DataFactory.CreateFactory();
        public CollectorServiceTests(DatabaseFixture database) { }

        [Fact]
        public void OnceOnlyTaskPollsUntilItsDurationEndsThenIsDropped()
        {
            // A Once schedule due one second ago, with duration 3 and one OID, so the
            // constructor's first pass starts it.
            Task task = AddCollectorTask("127.0.0.1", "", (int)EnumScheduleType.Once, DateTime.Now.AddSeconds(-1), 3, "1.3.6.1.4.1.2021.4.5.0");
            StartedService service = new StartedService();
            try
            {
                Assert.True(service.Running.ContainsKey(task.TaskID));
                WaitFor(() => factory.GetTaskDAO().GetTask(task.TaskID).TaskStatus == 2);

                DataTable data = factory.GetCollectDataDAO().GetDataSet("CollectorID = " + CollectorOf(task)).Tables[0];
                Assert.NotEmpty(data.Rows);
                // The agent returned a positive value for the OID, and the collector also ends at
                // status 2.
                Assert.True(Convert.ToDouble(data.Rows[0]["CollectDataValue"]) > 0);
                Assert.Equal(2, factory.GetCollectorDAO().GetCollector(CollectorOf(task)).CollectorStatus);

                // The next pass removes the finished Once task from Running.
                service.Pass();
                Assert.False(service.Running.ContainsKey(task.TaskID));
            }
            finally { service.Stop(); }
        }

        [Fact]
        public void CollectorWithPortsStoresOneRowPerPortAndOid()
        {
            // With port "1" and two OIDs, each poll stores one row per port and OID, 1 × 2 = 2
            // rows. So the count is even, every PortID is 1 and exactly two OIDIDs appear.
            Task task = AddCollectorTask("127.0.0.1", "1", (int)EnumScheduleType.Once, DateTime.Now.AddSeconds(-1), 1, "1.3.6.1.2.1.2.2.1.10", "1.3.6.1.2.1.2.2.1.16");
            StartedService service = new StartedService();
            try
            {
                WaitFor(() => factory.GetTaskDAO().GetTask(task.TaskID).TaskStatus == 2);
                DataTable data = factory.GetCollectDataDAO().GetDataSet("CollectorID = " + CollectorOf(task)).Tables[0];
                Assert.NotEmpty(data.Rows);
                Assert.Equal(0, data.Rows.Count % 2);
                Assert.All(data.Rows.Cast<DataRow>(), r => Assert.Equal(1L, (long)r["PortID"]));
                Assert.Equal(2, data.Rows.Cast<DataRow>().Select(r => (long)r["OIDID"]).Distinct().Count());
            }
            finally { service.Stop(); }
        }

        [Fact]
        public void DailyTaskGetsItsNextRunDateAndRunsOnceWhenDue()
        {
            // A Day schedule that still has the initial start date is not due, so the first pass
            // only sets a next run date in the future and leaves the task out of Running.
            Task task = AddCollectorTask("127.0.0.1", "", (int)EnumScheduleType.Day, Constant.TaskStartTimeInial, 1, "1.3.6.1.4.1.2021.4.5.0");
            StartedService service = new StartedService();
            try
            {
                Task scheduled = factory.GetTaskDAO().GetTask(task.TaskID);
                Assert.True(scheduled.TaskNextRunDate > DateTime.Now);
                Assert.False(service.Running.ContainsKey(task.TaskID));

                // Three days of missed runs start the task once, and the next run is ahead again.
                DateTime due = scheduled.TaskNextRunDate.AddDays(-3);
                scheduled.TaskNextRunDate = due;
                factory.GetTaskDAO().Update(scheduled);
                service.Pass();

                Task started = factory.GetTaskDAO().GetTask(task.TaskID);
                Assert.True(service.Running.ContainsKey(task.TaskID));
                Assert.Equal(due.AddDays(3), started.TaskNextRunDate);
                Assert.Equal((int)EnumTaskStatus.Running, started.TaskStatus);
            }
            finally { service.Stop(); }
        }

        [Fact]
        public void DeviceWithoutInterfaceIsLoggedAndTheServiceGoesOn()
        {
            // A null IP adds no Interface1 row and an empty group address. This collector stores
            // nothing and its failure is logged under CollectorThread.run(), while the working
            // task still collects.
            Task broken = AddCollectorTask(null, "", (int)EnumScheduleType.Once, DateTime.Now.AddSeconds(-1), 1, "1.3.6.1.4.1.2021.4.5.0");
            Task working = AddCollectorTask("127.0.0.1", "", (int)EnumScheduleType.Once, DateTime.Now.AddSeconds(-1), 1, "1.3.6.1.4.1.2021.4.5.0");
            StartedService service = new StartedService();
            try
            {
                WaitFor(() => factory.GetTaskDAO().GetTask(working.TaskID).TaskStatus == 2);
                Assert.NotEmpty(factory.GetCollectDataDAO().GetDataSet("CollectorID = " + CollectorOf(working)).Tables[0].Rows);
                Assert.Empty(factory.GetCollectDataDAO().GetDataSet("CollectorID = " + CollectorOf(broken)).Tables[0].Rows);
                Assert.NotEmpty(factory.GetSystemEventLogDAO().GetDataSet("EventModule like '%CollectorThread.run()%'").Tables[0].Rows);
            }
            finally { service.Stop(); }
        }

        [Fact]
        public void StopEndsThePassesSoATaskDueNowIsNotStarted()
        {
            StartedService service = new StartedService();
            // A 100 ms interval would allow about ten ticks during the later one-second sleep, so
            // a task still Initial with no data shows that Stop ended the passes.
            service.Timer.Interval = 100;
            service.Stop();

            Task task = AddCollectorTask("127.0.0.1", "", (int)EnumScheduleType.Once, DateTime.Now.AddSeconds(-1), 1, "1.3.6.1.4.1.2021.4.5.0");
            Thread.Sleep(1000);
            Assert.Equal((int)EnumTaskStatus.Initial, factory.GetTaskDAO().GetTask(task.TaskID).TaskStatus);
            Assert.Empty(factory.GetCollectDataDAO().GetDataSet("CollectorID = " + CollectorOf(task)).Tables[0].Rows);
        }

        [Fact]
        public void NoPassRunsBeforeOnStart()
        {
            // A plain CollectorService that never gets OnStart runs no pass, so a due task stays
            // Initial.
            using (CollectorService service = new CollectorService())
            {
                Task task = AddCollectorTask("127.0.0.1", "", (int)EnumScheduleType.Once, DateTime.Now.AddSeconds(-1), 1, "1.3.6.1.4.1.2021.4.5.0");
                Thread.Sleep(1000);
                Assert.Equal((int)EnumTaskStatus.Initial, factory.GetTaskDAO().GetTask(task.TaskID).TaskStatus);
            }
        }

        [Fact]
        public void OverlappingTicksRunOnePassAtATime()
        {
            // Work() errors already in the shared log are counted first, so only entries made
            // during the eight concurrent ticks could change the total.
            int errors = factory.GetSystemEventLogDAO().GetDataSet("EventModule like '%CollectorService.Work()%'").Tables[0].Rows.Count;
            StartedService service = new StartedService();
            Task task = AddCollectorTask("127.0.0.1", "", (int)EnumScheduleType.Once, DateTime.Now.AddSeconds(-1), 5, "1.3.6.1.4.1.2021.4.5.0");
            Thread[] ticks = Enumerable.Range(0, 8).Select(i => new Thread(service.Tick)).ToArray();
            foreach (Thread tick in ticks) tick.Start();
            foreach (Thread tick in ticks) tick.Join();
            service.Stop();

            // The task has left Initial, so some tick ran a pass, and the second assert shows the
            // overlapping calls logged no new Work() error.
            Assert.NotEqual((int)EnumTaskStatus.Initial, factory.GetTaskDAO().GetTask(task.TaskID).TaskStatus);
            Assert.Equal(errors, factory.GetSystemEventLogDAO().GetDataSet("EventModule like '%CollectorService.Work()%'").Tables[0].Rows.Count);
        }

        private long CollectorOf(Task task)
        {
            // AddCollectorTask puts exactly one collector in each group, so the group's first row
            // is the task's collector.
            return Convert.ToInt64(factory.GetCollectorDAO().GetDataSet("CollectorGroupID = " + task.CollectorGroupID).Tables[0].Rows[0]["CollectorID"]);
        }

        private static void WaitFor(Func<bool> done)
        {
            // Polls every 200 ms for up to 30 seconds, then fails with "timed out".
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// A device (with an interface at the IP, unless null), a collector group and collector with
        /// thresholds for the OIDs, as the template windows save them, and a collector task.
        /// </summary>
        internal Task AddCollectorTask(string ip, string ports, int scheduleType, DateTime nextRun, long duration, params string[] oids)
        {
            Device device = new Device { DeviceName = "test", TypeName = "DGS-3426", GetComm = "public", SetComm = "", TrapComm = "", Description = "", UpPortNum = "" };
            factory.GetDeviceDAO().Add(device);
            // The new DeviceID is read back as the largest in the table, which holds because tests
            // in the Database collection run one at a time.
            long deviceID = Convert.ToInt64(factory.GetDeviceDAO().GetDataSet("").Tables[0].Compute("max(DeviceID)", ""));
            if (ip != null)
                factory.GetInterface1DAO().Add(new Interface1 { DeviceID = deviceID, IPAddr = ip, Portid = "1", SubnetMask = "", Comment = "" });
            // The cache is cleared after the device and interface rows are written, so nothing
            // cached before them is served.
            SystemCache.Clear();

            CollectorGroup group = new CollectorGroup { CollectorGroupName = "service", IPAddress = ip ?? "", Duration = duration };
            factory.GetCollectorGroupDAO().Add(group);
            Collector collector = new Collector { CollectorGroupID = group.CollectorGroupID, Name = "service", DeviceID = deviceID, PortID = ports, GetComm = "public", TimeInterval = 1 };
            factory.GetCollectorDAO().Add(collector);
            foreach (string oid in oids)
            {
                // Each OID must already be in the CollectOIDInfomation table, since known[0]
                // throws IndexOutOfRangeException for one that is not.
                DataRow[] known = factory.GetCollectOIDInfomationDAO().GetDataSet("").Tables[0].Select("OID = '" + oid + "'");
                factory.GetCollectOIDThresholdDAO().Add(new CollectOIDThreshold { CollectorID = collector.CollectorID, OIDID = Convert.ToInt64(known[0]["ID"]), ThresholdValue = "0" });
            }
            Schedule schedule = new Schedule { ScheduleType = scheduleType, ScheduleName = "service", ScheduleInterval = 1, ScheduleTime = "03:00:00", ValidUnit = "", UnvalidUnit = "", ScheduleStartDate = DateTime.Now };
            factory.GetScheduleDAO().Add(schedule);
            // Status Initial and Constant.TaskStartTimeInial are the values the tests compare
            // against to tell whether a pass touched the task.
            Task task = new Task { TaskName = "service", TaskType = (int)EnumTaskType.CollectorTask, CollectorGroupID = group.CollectorGroupID, ScheduleID = schedule.ScheduleID, Application = "", ApplicationPath = "", ApplicationPara = "", TaskStartDate = Constant.TaskStartTimeInial, TaskNextRunDate = nextRun, TaskCreateDate = DateTime.Now, TaskStatus = (int)EnumTaskStatus.Initial };
            factory.GetTaskDAO().Add(task);
            return task;
        }
    }
}
