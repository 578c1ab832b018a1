/*
 * Collects a schedule from the user and, on OK, stores one Schedule row and one Task row that
 * points to it. The radio buttons pick once, daily or weekly, and rdoType_CheckedChanged enables
 * only the inputs that mode uses. Work validates the input and then builds both entities. The
 * public fields describe the task and are read only inside Work, so a caller sets them before
 * showing the form. Cancel closes without storing anything.
 */
namespace Rennonor.BrivoVan.ReportPlugIn.Config
{
    using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
    using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
    using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Schedules a task: once at a date and time, every N days at a time, or on chosen weekdays
    /// every N weeks at a time. OK saves the Schedule and the Task that the collector service runs.
    /// </summary>
    public class ScheduleConfig1 : Form
    {
        private Button btnCancel;
        private Button btnOK;
        /// <summary>
        /// Built in InitializeComponent with index 0 as Monday and 6 as Sunday, since (i + 1) % 7
        /// maps i = 6 to DayOfWeek 0. Boxes 0 to 3 form the first row and 4 to 6 the second, and
        /// each Tag holds the full day name.
        /// </summary>
        private CheckBox[] chkWeekdays;
        private IContainer components = null;
        private DateTimePicker dtpDate;
        private DateTimePicker dtpTime;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private NumericUpDown nudInterval;
        private RadioButton rdoDay;
        private RadioButton rdoOnce;
        private RadioButton rdoWeek;
        private TextBox txtScheduleName;

        /// <summary>
        /// 任务类型
        /// </summary>
        public EnumTaskType TaskType = EnumTaskType.CollectorTask;
        /// <summary>
        /// 程序名称
        /// </summary>
        public string ApplicationName = "";
        /// <summary>
        /// 程序路径
        /// </summary>
        public string ApplicationPath = "";
        /// <summary>
        /// 程序参数
        /// </summary>
        public string ApplicationPara = "";
        /// <summary>
        /// 收集器组编号
        /// </summary>
        public long CollectorGroupID = 0L;

        public ScheduleConfig1()
        {
            this.InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.Work())
            {
                base.Close();
            }
        }

        /// <summary>
        /// Both the radio button that clears and the one that becomes checked raise this event, but
        /// each call recomputes from the current Checked states, so the double call is harmless.
        /// The date is used only by Once, the interval only by Daily and Weekly, and the weekday
        /// boxes only by Weekly.
        /// </summary>
        private void rdoType_CheckedChanged(object sender, EventArgs e)
        {
            this.dtpDate.Enabled = this.rdoOnce.Checked;
            this.nudInterval.Enabled = !this.rdoOnce.Checked;
            foreach (CheckBox day in this.chkWeekdays)
            {
                day.Enabled = this.rdoWeek.Checked;
            }
        }

        /// <summary>
        /// Checks the input, then stores the schedule and its task. Returns false with a message
        /// and nothing stored when the input is incomplete.
        /// </summary>
        private bool Work()
        {
            if (this.txtScheduleName.Text.Trim().Length == 0)
            {
                MessageBox.Show("please input the Schedule Name!");
                return false;
            }
            // Checked boxes join their Tags with commas in Monday-to-Sunday order, e.g. Monday and
            // Thursday give Monday,Thursday.
            StringBuilder validUnit = new StringBuilder();
            foreach (CheckBox day in this.chkWeekdays)
            {
                if (day.Checked)
                {
                    validUnit.Append(validUnit.Length > 0 ? "," : "").Append(day.Tag);
                }
            }
            if (this.rdoWeek.Checked && validUnit.Length == 0)
            {
                MessageBox.Show("please choose the days of the week!");
                return false;
            }
            Schedule schedule = new Schedule();
            schedule.ScheduleName = this.txtScheduleName.Text.Trim();
            // Once is tested before Day and Day before Week; exactly one radio button is checked,
            // so the fallback is Weekly.
            schedule.ScheduleType = (int)(this.rdoOnce.Checked ? EnumScheduleType.Once : this.rdoDay.Checked ? EnumScheduleType.Day : EnumScheduleType.Week);
            // Stored for every type, even Once, where the disabled box still holds a value from 1
            // to 365.
            schedule.ScheduleInterval = (long)this.nudInterval.Value;
            // Stored as 24-hour text, e.g. 2:05 PM becomes 14:05:00; the date part of dtpTime is
            // dropped.
            schedule.ScheduleTime = this.dtpTime.Value.ToString("HH:mm:ss");
            schedule.ScheduleStartDate = this.dtpDate.Value.Date;
            schedule.ScheduleCreateDate = DateTime.Now;
            // Boxes checked before switching away from Weekly keep their Checked state, so the
            // built list is discarded here unless Weekly is chosen.
            schedule.ValidUnit = this.rdoWeek.Checked ? validUnit.ToString() : "";
            schedule.UnvalidUnit = "";
            schedule.ScheduleStatus = 0;
            DataFactory factory = DataFactory.CreateFactory();
            factory.GetScheduleDAO().Add(schedule);

            Task task = new Task();
            // The task reads ScheduleID only after the schedule's Add, so the order of the two
            // adds matters. If the task's Add throws, the schedule is already stored.
            task.TaskName = schedule.ScheduleName;
            task.TaskType = (int)this.TaskType;
            task.CollectorGroupID = this.CollectorGroupID;
            task.Application = this.ApplicationName;
            task.ApplicationPath = this.ApplicationPath;
            task.ApplicationPara = this.ApplicationPara;
            task.ScheduleID = schedule.ScheduleID;
            task.TaskStartDate = Constant.TaskStartTimeInial;
            // A once-only task runs at its date and time; the service computes the first run of
            // the others from the schedule.
            task.TaskNextRunDate = this.rdoOnce.Checked ? ScheduleManage.GetNextRunDate(schedule, Constant.TaskStartTimeInial) : Constant.TaskStartTimeInial;
            task.TaskCreateDate = DateTime.Now;
            task.TaskStatus = (int)EnumTaskStatus.Initial;
            factory.GetTaskDAO().Add(task);
            return true;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtScheduleName = new TextBox();
            this.rdoOnce = new RadioButton();
            this.rdoDay = new RadioButton();
            this.rdoWeek = new RadioButton();
            this.label2 = new Label();
            this.dtpDate = new DateTimePicker();
            this.label3 = new Label();
            this.dtpTime = new DateTimePicker();
            this.label4 = new Label();
            this.nudInterval = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)this.nudInterval).BeginInit();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Schedule Name:";
            this.txtScheduleName.Location = new Point(110, 12);
            this.txtScheduleName.MaxLength = 50;
            this.txtScheduleName.Name = "txtScheduleName";
            this.txtScheduleName.Size = new Size(180, 21);
            this.txtScheduleName.TabIndex = 1;
            this.rdoOnce.Checked = true;
            this.rdoOnce.Location = new Point(14, 45);
            this.rdoOnce.Name = "rdoOnce";
            this.rdoOnce.Size = new Size(85, 20);
            this.rdoOnce.Text = "Once";
            this.rdoOnce.TabIndex = 2;
            this.rdoOnce.CheckedChanged += new EventHandler(this.rdoType_CheckedChanged);
            this.rdoDay.Location = new Point(110, 45);
            this.rdoDay.Name = "rdoDay";
            this.rdoDay.Size = new Size(85, 20);
            this.rdoDay.Text = "Daily";
            this.rdoDay.TabIndex = 3;
            this.rdoDay.CheckedChanged += new EventHandler(this.rdoType_CheckedChanged);
            this.rdoWeek.Location = new Point(200, 45);
            this.rdoWeek.Name = "rdoWeek";
            this.rdoWeek.Size = new Size(85, 20);
            this.rdoWeek.Text = "Weekly";
            this.rdoWeek.TabIndex = 4;
            this.rdoWeek.CheckedChanged += new EventHandler(this.rdoType_CheckedChanged);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 80);
            this.label2.Name = "label2";
            this.label2.Text = "Date:";
            this.dtpDate.Format = DateTimePickerFormat.Short;
            this.dtpDate.Location = new Point(110, 77);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new Size(180, 21);
            this.dtpDate.TabIndex = 5;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 108);
            this.label3.Name = "label3";
            this.label3.Text = "Time:";
            this.dtpTime.Format = DateTimePickerFormat.Time;
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Location = new Point(110, 105);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.Size = new Size(180, 21);
            this.dtpTime.TabIndex = 6;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 136);
            this.label4.Name = "label4";
            this.label4.Text = "Every (days/weeks):";
            this.nudInterval.Enabled = false;
            this.nudInterval.Location = new Point(130, 133);
            this.nudInterval.Minimum = 1;
            this.nudInterval.Maximum = 365;
            this.nudInterval.Name = "nudInterval";
            this.nudInterval.Size = new Size(60, 21);
            this.nudInterval.TabIndex = 7;
            this.nudInterval.Value = 1;
            this.chkWeekdays = new CheckBox[7];
            for (int i = 0; i < 7; i++)
            {
                DayOfWeek day = (DayOfWeek)((i + 1) % 7);
                CheckBox box = new CheckBox();
                box.AutoSize = true;
                box.Enabled = false;
                box.Location = new Point(14 + (i % 4) * 72, 165 + (i / 4) * 24);
                box.Name = "chk" + day;
                box.Tag = day.ToString();
                box.Text = day.ToString().Substring(0, 3);
                box.TabIndex = 8 + i;
                this.chkWeekdays[i] = box;
                base.Controls.Add(box);
            }
            this.btnOK.Location = new Point(110, 220);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 15;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(200, 220);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(304, 256);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.txtScheduleName);
            base.Controls.Add(this.rdoOnce);
            base.Controls.Add(this.rdoDay);
            base.Controls.Add(this.rdoWeek);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.dtpDate);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.dtpTime);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.nudInterval);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCancel);
            base.MaximizeBox = false;
            base.Name = "ScheduleConfig1";
            this.Text = "ScheduleConfig";
            ((ISupportInitialize)this.nudInterval).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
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
