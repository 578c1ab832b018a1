/*
 * Runs the data-access objects from DataFactory.CreateFactory against the report database that
 * DatabaseFixture builds, so no test here starts before the fixture has run MakeMSSQLDB. Each test
 * adds entities through a DAO and reads them back through the same DAO. The tests check that
 * identities are written back onto the entity, that DateTime.MinValue dates are stored as nulls,
 * that TaskDAL keeps a task's status, and that deleting a collector removes everything hung on it.
 * Rows from earlier tests stay in the shared database, so every assertion filters by the new IDs
 * or by values only this test uses.
 */
using System;
using System.Data;
using Rennonor.BrivoVan.ReportPlugInManagement.DAL;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Xunit;

namespace ReportPlugIn.Tests
{
    /// <summary>The SQL Server DAOs through the stand-in, as the factory hands them out.</summary>
    [Collection("Database")]
    public class DaoTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own factory, while the
        /// database behind it is shared through the collection.
        /// </summary>
        private readonly DataFactory factory = DataFactory.CreateFactory();
        /// <summary>
        /// The fixture parameter is taken only so that xUnit creates the database before these
        /// tests run; the instance is not kept.
        /// </summary>
        public DaoTests(DatabaseFixture database) { }

        [Fact]
        public void AddReadsBackTheNewIdentity()
        {
            CollectorGroupDAO dao = factory.GetCollectorGroupDAO();
            CollectorGroup first = new CollectorGroup { CollectorGroupName = "first", IPAddress = "10.0.0.1", Duration = 60 };
            CollectorGroup second = new CollectorGroup { CollectorGroupName = "second", IPAddress = "10.0.0.2", Duration = 60 };
            dao.Add(first);
            dao.Add(second);
            Assert.True(first.CollectorGroupID > 0);
            // Two adds in a row must get consecutive identities, for example 7 and then 8. This
            // holds because tests in this collection run one at a time, so no other insert into
            // CollectorGroup lands between them.
            Assert.Equal(first.CollectorGroupID + 1, second.CollectorGroupID);
            // Reading the name back by the ID that Add wrote shows the row really sits under that
            // ID.
            Assert.Equal("second", dao.GetCollectorGroup(second.CollectorGroupID).CollectorGroupName);

            // The Int identity of CollectOIDThreshold comes back as int, as its DAO casts it.
            CollectOIDThresholdDAO thresholds = factory.GetCollectOIDThresholdDAO();
            // The filter on CollectorID 999999 below assumes this threshold is the only one with
            // that collector, so Rows[0] is the row just added.
            thresholds.Add(new CollectOIDThreshold { CollectorID = 999999, OIDID = 1, ThresholdValue = "80" });
            DataRow row = thresholds.GetDataSet("CollectorID = 999999").Tables[0].Rows[0];
            // The ID is taken from the raw row rather than the entity, then used to fetch the
            // entity through its DAO.
            Assert.Equal("80", thresholds.GetCollectOIDThreshold(Convert.ToInt32(row["ID"])).ThresholdValue);
        }

        [Fact]
        public void MinValueDatesAreStoredAsNullAndReadBackAsMinValue()
        {
            // ScheduleEndDate is left unset, which the last assertion expects to come back as
            // DateTime.MinValue.
            Schedule schedule = new Schedule { ScheduleName = "dates", ScheduleTime = "10:00:00", ScheduleStartDate = new DateTime(2030, 1, 2, 3, 4, 5), ValidUnit = "", UnvalidUnit = "" };
            factory.GetScheduleDAO().Add(schedule);
            // The task refers to the schedule, so the schedule must be added first for its
            // written-back ScheduleID to exist.
            Task task = new Task { TaskName = "dates", ScheduleID = schedule.ScheduleID, TaskStartDate = new DateTime(2030, 1, 2, 3, 4, 5), Application = "", ApplicationPath = "", ApplicationPara = "" };
            TaskDAO dao = factory.GetTaskDAO();
            dao.Add(task);

            // The raw DataSet shows that the unset TaskEndDate was written to the database as
            // DBNull.
            Assert.Equal(DBNull.Value, dao.GetDataSet("TaskID = " + task.TaskID).Tables[0].Rows[0]["TaskEndDate"]);
            Task read = dao.GetTask(task.TaskID);
            // GetTask maps that DBNull column back to DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, read.TaskEndDate);
            // A real date must round-trip to the second, so the null mapping applies only to
            // MinValue.
            Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), read.TaskStartDate);
            Assert.Equal(DateTime.MinValue, factory.GetScheduleDAO().GetSchedule(schedule.ScheduleID).ScheduleEndDate);
        }

        [Fact]
        public void TaskDalKeepsTheStoredStatusThroughReadAndUpdate()
        {
            TaskDAL dal = new TaskDAL();
            dal.Add(new Task { TaskName = "status", TaskStatus = (int)EnumTaskStatus.Stop });
            // GetDataSet with an empty filter reads every task, and Compute max(TaskID) picks the
            // one just added, because identities only grow and no other insert runs in between.
            long id = Convert.ToInt64(dal.GetDataSet("").Tables[0].Compute("max(TaskID)", ""));
            Task read = dal.GetTask(id);
            Assert.Equal((int)EnumTaskStatus.Stop, read.TaskStatus);
            // Updating with the entity exactly as read must leave Stop stored, not some other
            // status.
            dal.Update(read);
            Assert.Equal((int)EnumTaskStatus.Stop, dal.GetTask(id).TaskStatus);
        }

        [Fact]
        public void DeleteAllByCollectorRemovesWhatBelongsToTheCollectorOnly()
        {
            // Two full sets are built, so the test can show that the delete touches only one
            // collector's rows.
            long kept = AddCollectorWithAll("kept");
            long removed = AddCollectorWithAll("removed");
            // The collector is read before the delete, because its CollectorGroupID is needed
            // afterwards to check that the group and its tasks are gone.
            Collector collector = factory.GetCollectorDAO().GetCollector(removed);

            factory.GetCollectorDAO().DeleteAllByCollector(removed);

            Assert.Null(factory.GetCollectorDAO().GetCollector(removed));
            // The group goes with the collector; in this setup the group holds only that one
            // collector.
            Assert.Null(factory.GetCollectorGroupDAO().GetCollectorGroup(collector.CollectorGroupID));
            Assert.Equal(0, factory.GetCollectOIDThresholdDAO().GetDataSet("CollectorID = " + removed).Tables[0].Rows.Count);
            Assert.Equal(0, factory.GetCollectDataDAO().GetDataSet("CollectorID = " + removed).Tables[0].Rows.Count);
            Assert.Equal(0, factory.GetTaskDAO().GetDataSet("a.CollectorGroupID = " + collector.CollectorGroupID).Tables[0].Rows.Count);
            Assert.NotNull(factory.GetCollectorDAO().GetCollector(kept));
            // The kept collector still has exactly the one CollectData row that
            // AddCollectorWithAll gave it.
            Assert.Equal(1, factory.GetCollectDataDAO().GetDataSet("CollectorID = " + kept).Tables[0].Rows.Count);
        }

        /// <summary>
        /// Adds one group, one collector in it, one threshold, one collected value, one schedule
        /// and one task on the group, then returns the collector's ID. The adds run in this order
        /// because each needs the ID that the previous Add wrote back.
        /// </summary>
        private long AddCollectorWithAll(string name)
        {
            CollectorGroup group = new CollectorGroup { CollectorGroupName = name, IPAddress = "10.0.0.9", Duration = 60 };
            factory.GetCollectorGroupDAO().Add(group);
            Collector collector = new Collector { CollectorGroupID = group.CollectorGroupID, Name = name, PortID = "", GetComm = "public", TimeInterval = 5 };
            factory.GetCollectorDAO().Add(collector);
            factory.GetCollectOIDThresholdDAO().Add(new CollectOIDThreshold { CollectorID = collector.CollectorID, OIDID = 1, ThresholdValue = "1" });
            factory.GetCollectDataDAO().Add(new CollectData { CollectorID = collector.CollectorID, OIDID = 1, CollectTime = DateTime.Now });
            Schedule schedule = new Schedule { ScheduleName = name, ScheduleTime = "", ValidUnit = "", UnvalidUnit = "" };
            factory.GetScheduleDAO().Add(schedule);
            factory.GetTaskDAO().Add(new Task { TaskName = name, CollectorGroupID = group.CollectorGroupID, ScheduleID = schedule.ScheduleID, Application = "", ApplicationPath = "", ApplicationPara = "" });
            return collector.CollectorID;
        }
    }
}
