/*
 * Drives ReportPlugIn's forms inside the test process. Each test shows a form, fills its controls
 * by name and presses buttons with PerformClick. It then checks what the form saved, through the
 * same DAOs, or the tables its grids are bound to. AddDevice first creates the map, device,
 * interface and resource rows that the forms look devices up by. Rows from earlier tests stay in
 * the shared database, so new rows are found by the largest identity and grid rows by their ID
 * column. Show and Click pump window messages with Application.DoEvents before the test reads the
 * form.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Rennonor.BrivoVan.ReportPlugIn.Config;
using Rennonor.BrivoVan.ReportPlugIn.Report;
using Rennonor.BrivoVan.ReportPlugIn.Run;
using Rennonor.BrivoVan.ReportPlugIn.Schedule;
using Rennonor.BrivoVan.ReportPlugIn.Template;
using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
using Xunit;

namespace ReportPlugIn.Tests
{
    /// <summary>
    /// ReportPlugIn's windows, shown on the X display (Xvfb under CI) and used through their controls.
    /// </summary>
    [Collection("Database")]
    public class WindowTests
    {
        /// <summary>
        /// Static because xUnit builds a new instance for every test; each increment gives a new
        /// device its own last address octet, 1, 2, 3 and so on.
        /// </summary>
        private static int lastDevice = 0;
        private readonly DataFactory factory = DataFactory.CreateFactory();
        public WindowTests(DatabaseFixture database) { }

        [Fact]
        public void TemplatesSaveAGroupACollectorAndTheirModulesOids()
        {
            string cpuIP = AddDevice("DGS-3426P"), memoryIP = AddDevice("DGS-3627"), portIP = AddDevice("DGS-3100-24");
            Collector cpu = SaveTemplate(new CPUUtilization(), "cpu " + cpuIP, cpuIP, null);
            Collector memory = SaveTemplate(new MemoryUtilization(), "memory " + memoryIP, memoryIP, null);
            // Only the port template gets a port list; the text "1, 3" is stored as 1,3, without
            // the space.
            Collector port = SaveTemplate(new PortUtilization(), "port " + portIP, portIP, "1, 3");

            // A template without a port list stores an empty PortID.
            Assert.Equal("", cpu.PortID);
            // Meanings returns the distinct Meaning of each OID the collector has a threshold for,
            // so each template must have saved only its own module's OIDs.
            Assert.Equal(new[] { "CPUUtilization" }, Meanings(cpu));
            Assert.Equal(new[] { "MemoryUtilization" }, Meanings(memory));
            Assert.Equal(new[] { "PortUtilization" }, Meanings(port));
            Assert.Equal("1,3", port.PortID);
            CollectorGroup group = factory.GetCollectorGroupDAO().GetCollectorGroup(cpu.CollectorGroupID);
            // The test never sets Duration or Interval, so 3600 and 5 are what the template form
            // starts with.
            Assert.Equal(3600, group.Duration);
            Assert.Equal(5, cpu.TimeInterval);
            // The group's domain is the submap right below the root map.
            Assert.Equal(factory.GetDeviceDAO().GetDevice(cpu.DeviceID).SubmapID, group.DomainID);
        }

        [Fact]
        public void TemplateAsksForNumbersWhenDurationOrIntervalIsText()
        {
            CPUUtilization template = Show(new CPUUtilization());
            Find<TextBox>(template, "txtCollectorName").Text = "text";
            Find<TextBox>(template, "txtDeviceIP").Text = AddDevice("DGS-3426");
            Find<TextBox>(template, "txtDuration").Text = "abc";
            // ClickAndCloseMessage returns the text of the message box that the click opened, so
            // the Duration check comes before anything is saved.
            Assert.Equal("please input the Duration with number!", ClickAndCloseMessage(template, "btnFinish"));
            Find<TextBox>(template, "txtDuration").Text = "600";
            Find<TextBox>(template, "txtInterval").Text = "5s";
            // With Duration now valid, the Interval check fires too, here from btnSchedule.
            Assert.Equal("please input the Interval with number!", ClickAndCloseMessage(template, "btnSchedule"));
            Assert.True(template.Visible);
            // The form stays open and no group called text exists, so a failed check stops before
            // any Add.
            Assert.Empty(factory.GetCollectorGroupDAO().GetDataSet("CollectorGroupName = 'text'").Tables[0].Rows);
            template.Close();
        }

        [Fact]
        public void ScheduleConfigSavesAScheduleAndItsTask()
        {
            ScheduleConfig1 once = Show(new ScheduleConfig1());
            // TaskType and the application fields are set as properties of the form, not through
            // controls, and they are copied into the saved task.
            once.TaskType = EnumTaskType.BrivoVanScheduleBatch;
            once.ApplicationName = "BrivoVanScheduleBatch";
            once.ApplicationPath = "/opt/nms/BrivoVanScheduleBatch";
            once.ApplicationPara = "report=monthly";
            Find<TextBox>(once, "txtScheduleName").Text = "monthly report";
            Find<DateTimePicker>(once, "dtpDate").Value = new DateTime(2031, 3, 4);
            Find<DateTimePicker>(once, "dtpTime").Value = new DateTime(2031, 3, 4, 5, 6, 7);
            Click(once, "btnOK");
            Task batch = LastTask();
            Assert.Equal((int)EnumTaskType.BrivoVanScheduleBatch, batch.TaskType);
            Assert.Equal("report=monthly", batch.ApplicationPara);
            // The next run joins the date from dtpDate with the time of day from dtpTime.
            // TaskStartDate keeps TaskStartTimeInial because the task has not run yet.
            Assert.Equal(new DateTime(2031, 3, 4, 5, 6, 7), batch.TaskNextRunDate);
            Assert.Equal(Constant.TaskStartTimeInial, batch.TaskStartDate);

            ScheduleConfig1 weekly = Show(new ScheduleConfig1());
            // The group ID set on the form is the one the saved task carries.
            weekly.CollectorGroupID = 42;
            Find<TextBox>(weekly, "txtScheduleName").Text = "weekly";
            Find<RadioButton>(weekly, "rdoWeek").Checked = true;
            Find<NumericUpDown>(weekly, "nudInterval").Value = 2;
            Find<CheckBox>(weekly, "chkMonday").Checked = true;
            Find<CheckBox>(weekly, "chkFriday").Checked = true;
            Click(weekly, "btnOK");
            Task collector = LastTask();
            Schedule schedule = factory.GetScheduleDAO().GetSchedule(collector.ScheduleID);
            Assert.Equal(42, collector.CollectorGroupID);
            // Unlike the once task, this weekly task is saved with TaskStartTimeInial as its next
            // run.
            Assert.Equal(Constant.TaskStartTimeInial, collector.TaskNextRunDate);
            Assert.Equal((int)EnumScheduleType.Week, schedule.ScheduleType);
            Assert.Equal(2, schedule.ScheduleInterval);
            // The checked weekdays are stored as their names joined by a comma.
            Assert.Equal("Monday,Friday", schedule.ValidUnit);
        }

        [Fact]
        public void CollectorConfigDeletesTheChosenCollectorWithAllThatBelongsToIt()
        {
            string ip = AddDevice("DGS-3426");
            // Both collectors use the same device, so only the row chosen in the grid tells them
            // apart.
            Collector kept = SaveTemplate(new CPUUtilization(), "kept", ip, null);
            Collector removed = SaveTemplate(new CPUUtilization(), "removed", ip, null);
            CollectorConfig window = Show(new CollectorConfig());
            // Choose selects the grid row whose CollectorID cell matches, and btnDelete then acts
            // on the selected row.
            Choose(window, "dgvCollector", "CollectorID", removed.CollectorID);
            Click(window, "btnDelete");
            Assert.Null(factory.GetCollectorDAO().GetCollector(removed.CollectorID));
            Assert.Empty(factory.GetCollectOIDThresholdDAO().GetDataSet("CollectorID = " + removed.CollectorID).Tables[0].Rows);
            Assert.NotNull(factory.GetCollectorDAO().GetCollector(kept.CollectorID));
            // The grid's bound table no longer holds the deleted collector.
            Assert.DoesNotContain(Rows(window, "dgvCollector"), r => Convert.ToInt64(r["CollectorID"]) == removed.CollectorID);
            window.Close();
        }

        [Fact]
        public void StartupCollectorQueuesAOnceOnlyCollectorTaskDueNow()
        {
            Collector collector = SaveTemplate(new CPUUtilization(), "startup", AddDevice("DGS-3426"), null);
            StartupCollector window = Show(new StartupCollector());
            Choose(window, "dgvCollector", "CollectorID", collector.CollectorID);
            // Starting up the collector adds a collector task on the collector's group. The task
            // has a once schedule and a next run no later than now, so it is already due.
            Click(window, "btnStartup");
            Task task = LastTask();
            Assert.Equal(collector.CollectorGroupID, task.CollectorGroupID);
            Assert.Equal((int)EnumTaskType.CollectorTask, task.TaskType);
            Assert.True(task.TaskNextRunDate <= DateTime.Now);
            Assert.Equal((int)EnumScheduleType.Once, factory.GetScheduleDAO().GetSchedule(task.ScheduleID).ScheduleType);
            window.Close();
        }

        [Fact]
        public void CollectorReportShowsTheChosenRunningCollectorsDetailsAndValues()
        {
            Collector collector = SaveTemplate(new CPUUtilization(), "running", AddDevice("DGS-3426"), null);
            collector.CollectorStatus = 1;
            // The status is updated before the report opens, so dgvRun is loaded with this
            // collector in it.
            factory.GetCollectorDAO().Update(collector);
            factory.GetCollectDataDAO().Add(new CollectData { CollectorID = collector.CollectorID, OIDID = 1, CollectDataValue = 42, CollectTime = DateTime.Now, DeviceID = collector.DeviceID });
            CollectorReport window = Show(new CollectorReport());
            Choose(window, "dgvRun", "CollectorID", collector.CollectorID);
            Click(window, "btnShow");
            // Showing the chosen collector fills dgvDetail with three rows and dgvData with the
            // single value added above.
            Assert.Equal(3, Rows(window, "dgvDetail").Length);
            Assert.Equal(42.0, Convert.ToDouble(Rows(window, "dgvData").Single()["CollectDataValue"]));
            window.Close();
        }

        [Fact]
        public void ScheduleListDeletesTheChosenTaskAndItsSchedule()
        {
            ScheduleConfig1 config = Show(new ScheduleConfig1());
            Find<TextBox>(config, "txtScheduleName").Text = "to delete";
            // Only the name is filled in; every other control keeps what the form starts with.
            Click(config, "btnOK");
            Task task = LastTask();
            ScheduleList window = Show(new ScheduleList());
            Choose(window, "dgvTask", "TaskID", task.TaskID);
            Click(window, "btnDelete");
            // Deleting the task also deletes its schedule, so both lookups return null.
            Assert.Null(factory.GetTaskDAO().GetTask(task.TaskID));
            Assert.Null(factory.GetScheduleDAO().GetSchedule(task.ScheduleID));
            window.Close();
        }

        [Fact]
        public void InventoryListsEachDeviceWithFirmwareAndAddress()
        {
            string ip = AddDevice("DGS-3426");
            // The inventory grid is filled when the form is shown, and the row is found by the IP
            // that AddDevice gave the device's interface.
            DataRow row = Rows(Show(new DeviceReport()), "dgvDevice").Single(r => r["IPAddr"].ToString() == ip);
            Assert.Equal("DGS-3426", row["TypeName"]);
            // The Firmware value is the one AddDevice wrote to Resource1 for this device.
            Assert.Equal("Build 1", row["Firmware"]);
        }

        [Fact]
        public void UnknownKeywordIsReportedOnTheConsole()
        {
            // ReportPlugIn.exe runs as its own process with an argument it does not know, so the
            // test reads its console output.
            System.Diagnostics.Process p = DatabaseFixture.Start("mono", "\"" + System.IO.Path.Combine(DatabaseFixture.Output, "ReportPlugIn.exe") + "\" NoSuchWindow", DatabaseFixture.Output);
            string printed = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.EndsWith("Error command argument", printed);
        }

        /// <summary>
        /// The memory and port templates are passed in here as well, so they are CPUUtilization
        /// types.
        /// </summary>
        private Collector SaveTemplate(CPUUtilization template, string name, string ip, string ports)
        {
            Show(template);
            Find<TextBox>(template, "txtCollectorName").Text = name;
            Find<TextBox>(template, "txtDeviceIP").Text = ip;
            if (ports != null) Find<TextBox>(template, "txtPorts").Text = ports;
            Click(template, "btnFinish");
            // The form hides once the save passes its checks; a failed check keeps it visible, as
            // the text-input test shows.
            Assert.False(template.Visible);
            // The new collector has the largest CollectorID, because tests in this collection run
            // one at a time.
            long id = Convert.ToInt64(factory.GetCollectorDAO().GetDataSet("").Tables[0].Compute("max(CollectorID)", ""));
            return factory.GetCollectorDAO().GetCollector(id);
        }

        private string[] Meanings(Collector collector)
        {
            DataTable oids = factory.GetCollectOIDInfomationDAO().GetDataSet("").Tables[0];
            // Each threshold's OIDID is looked up by ID in the CollectOIDInfomation table.
            // Distinct folds OIDs that share a Meaning into one entry.
            return factory.GetCollectOIDThresholdDAO().GetDataSet("CollectorID = " + collector.CollectorID).Tables[0].Rows.Cast<DataRow>()
                .Select(t => oids.Select("ID = " + t["OIDID"])[0]["Meaning"].ToString()).Distinct().ToArray();
        }

        private Task LastTask()
        {
            // The last task added has the largest TaskID, which holds while no other test inserts
            // tasks at the same time.
            long id = Convert.ToInt64(factory.GetTaskDAO().GetDataSet("").Tables[0].Compute("max(TaskID)", ""));
            return factory.GetTaskDAO().GetTask(id);
        }

        /// <summary>A device of the type below a submap below the root map, with an interface, and its new IP address.</summary>
        private string AddDevice(string typeName)
        {
            string ip = "10.20.0." + System.Threading.Interlocked.Increment(ref lastDevice);
            Submap root = new Submap { SubmapName = "root", BackgroundFile = "", SubmapType = "", GatewayIP = "", SubnetMask = "" };
            factory.GetSubmapDAO().Add(root);
            // A new root map and a submap below it are added for every device. Each ID is read
            // back as the largest SubmapID.
            long rootID = MaxID(factory.GetSubmapDAO().GetDataSet(""), "SubmapID");
            factory.GetSubmapDAO().Add(new Submap { Parentmapid = rootID, SubmapName = "office", BackgroundFile = "", SubmapType = "", GatewayIP = "", SubnetMask = "" });
            long submapID = MaxID(factory.GetSubmapDAO().GetDataSet(""), "SubmapID");
            factory.GetDeviceDAO().Add(new Device { SubmapID = submapID, DeviceName = ip, TypeName = typeName, GetComm = "public", SetComm = "", TrapComm = "", Description = "", UpPortNum = "" });
            long deviceID = MaxID(factory.GetDeviceDAO().GetDataSet(""), "DeviceID");
            // The interface carries the IP address by which the forms and the inventory find the
            // device.
            factory.GetInterface1DAO().Add(new Interface1 { DeviceID = deviceID, IPAddr = ip, Portid = "1", SubnetMask = "", Comment = "" });
            System.Data.SqlClient.SqlParameter[] resource = { new System.Data.SqlClient.SqlParameter("@DeviceID", deviceID), new System.Data.SqlClient.SqlParameter("@Firmware", "Build 1") };
            // Resource1 is written with parameterized SQL through the common DAO, giving the
            // device a Firmware value.
            factory.GetCommonDao().ExecuteSql("insert into Resource1 (DeviceID, Firmware, ResNum) values (@DeviceID, @Firmware, 1)", resource);
            return ip;
        }

        private static long MaxID(DataSet data, string column)
        {
            // Callers always add a row first, so the table is not empty and Compute returns a
            // number.
            return Convert.ToInt64(data.Tables[0].Compute("max(" + column + ")", ""));
        }

        private static T Show<T>(T window) where T : Form
        {
            window.Show();
            // DoEvents handles the messages queued by showing the form before the test touches its
            // controls.
            Application.DoEvents();
            return window;
        }

        private static T Find<T>(Form window, string name) where T : Control
        {
            // Searches nested controls too; Single fails the test if the name is missing or
            // appears more than once.
            return (T)window.Controls.Find(name, true).Single();
        }

        private static void Click(Form window, string button)
        {
            // PerformClick raises Click as a user press would, and DoEvents then runs whatever the
            // handler queued.
            Find<Button>(window, button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Clicks the button and closes the message box that it shows, returning its text.</summary>
        private static string ClickAndCloseMessage(Form window, string button)
        {
            string shown = null;
            // The timer must start before the click. A message box from the click is modal and
            // blocks Click until it closes, but Tick still runs in the box's message loop, so it
            // can close the box and let the click return.
            using (Timer closer = new Timer { Interval = 100 })
            {
                closer.Tick += delegate
                {
                    // The box is any open modal form other than the window itself.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window && f.Modal);
                    // Ticks that come before a box appears do nothing; the timer keeps ticking
                    // until one does.
                    if (box == null) return;
                    // Mono's message box keeps its text in this field.
                    shown = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
                    box.Close();
                };
                closer.Start();
                Click(window, button);
            }
            // Stays null if no message box opened during the click.
            return shown;
        }

        private static void Choose(Form window, string grid, string column, long id)
        {
            DataGridView view = Find<DataGridView>(window, grid);
            // First fails the test if no row holds the ID.
            view.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt64(r.Cells[column].Value) == id).Selected = true;
        }

        private static DataRow[] Rows(Form window, string grid)
        {
            // Reads the DataTable bound to the grid rather than the rows on screen, so the grid's
            // DataSource must be a DataTable.
            return ((DataTable)Find<DataGridView>(window, grid).DataSource).Rows.Cast<DataRow>().ToArray();
        }
    }
}
