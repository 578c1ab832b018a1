/*
 * Lists the configured collectors. Startup stores a once-only Schedule and a collector Task for
 * the selected row's collector group, with the task's next run set to the current time. No message
 * is shown and the grid is not refreshed.
 */
namespace Rennonor.BrivoVan.ReportPlugIn.Run
{
    using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
    using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
    using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The configured collectors; Startup gives the chosen collector's group a once-only collector
    /// task due now, which the collector service starts on its next pass.
    /// </summary>
    public class StartupCollector : Form
    {
        private Button btnStartup;
        private IContainer components = null;
        private DataGridView dgvCollector;
        private Panel panel1;

        public StartupCollector()
        {
            this.InitializeComponent();
            GridTool.Bind(this.dgvCollector, DataFactory.CreateFactory().GetCollectorDAO().GetCollectorList());
        }

        private void btnStartup_Click(object sender, EventArgs e)
        {
            // The value read is the row's CollectorGroupID, which is what the task stores; a
            // negative value means no usable selection.
            long collectorGroupID = GridTool.SelectedID(this.dgvCollector, "CollectorGroupID", "Collector");
            if (collectorGroupID < 0L)
            {
                return;
            }
            DataFactory factory = DataFactory.CreateFactory();
            // One timestamp feeds the schedule time, the start date, both create dates and the
            // next run, so they all agree.
            DateTime now = DateTime.Now;
            Schedule schedule = new Schedule();
            schedule.ScheduleType = (int)EnumScheduleType.Once;
            // E.g. a row whose Name is Core1 gives Startup Core1. Every click adds another
            // schedule and task pair, even for the same collector.
            schedule.ScheduleName = "Startup " + this.dgvCollector.SelectedRows[0].Cells["Name"].Value;
            schedule.ScheduleInterval = 1;
            schedule.ScheduleTime = now.ToString("HH:mm:ss");
            // ValidUnit, UnvalidUnit and ScheduleStatus are not set here, while ScheduleConfig1
            // sets all three.
            schedule.ScheduleStartDate = now.Date;
            schedule.ScheduleCreateDate = now;
            factory.GetScheduleDAO().Add(schedule);
            Task task = new Task();
            task.TaskName = schedule.ScheduleName;
            task.TaskType = (int)EnumTaskType.CollectorTask;
            task.CollectorGroupID = collectorGroupID;
            task.ScheduleID = schedule.ScheduleID;
            task.TaskStartDate = Constant.TaskStartTimeInial;
            // The next run is the current time rather than a value from
            // ScheduleManage.GetNextRunDate, as ScheduleConfig1 uses for Once.
            task.TaskNextRunDate = now;
            task.TaskCreateDate = now;
            task.TaskStatus = (int)EnumTaskStatus.Initial;
            factory.GetTaskDAO().Add(task);
        }

        private void StartupCollector_Shown(object sender, EventArgs e)
        {
            this.dgvCollector.ClearSelection();
        }

        private void InitializeComponent()
        {
            this.dgvCollector = GridTool.NewGrid("dgvCollector", DockStyle.Fill);
            this.panel1 = new Panel();
            this.btnStartup = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.Controls.Add(this.btnStartup);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(600, 40);
            this.btnStartup.Location = new Point(500, 8);
            this.btnStartup.Name = "btnStartup";
            this.btnStartup.Size = new Size(75, 23);
            this.btnStartup.Text = "Startup";
            this.btnStartup.Click += new EventHandler(this.btnStartup_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(600, 320);
            base.Controls.Add(this.dgvCollector);
            base.Controls.Add(this.panel1);
            base.Name = "StartupCollector";
            this.Text = "StartupCollector";
            this.Shown += new EventHandler(this.StartupCollector_Shown);
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
