/*
 * Gathers the settings for a CPU utilization collector in a small dialog, checks them, and stores
 * a collector group, a collector and its OID threshold rows. Finish and Schedule both call Work.
 * Work calls CheckData, which reads the text boxes, finds the device by its IP and gets that
 * device's OID list for reportModuleType. Work adds any rows only after all of these checks pass.
 * A subclass can change reportModuleType and override CheckPorts. Schedule then opens a schedule
 * dialog for the new group ID.
 */
namespace Rennonor.BrivoVan.ReportPlugIn.Template
{
    using Rennonor.BrivoVan.ReportPlugIn.Config;
    using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
    using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
    using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class CPUUtilization : Form
    {
        private Button btnCancel;
        private Button btnFinish;
        private Button btnSchedule;
        private IContainer components = null;
        private Label label11;
        private Label label13;
        private Label label14;
        private Label label2;
        private Label label8;
        private Label label9;
        private Panel panel1;
        protected Panel panel2;
        private TextBox txtCollectorName;
        private TextBox txtDeviceIP;
        private TextBox txtDuration;
        private TextBox txtInterval;
        /// <summary>
        /// The module whose SNMP commands the collector polls; the memory and port templates set
        /// their own.
        /// </summary>
        protected EnumReportModuleType reportModuleType = EnumReportModuleType.CPUUtilization;

        public CPUUtilization()
        {
            this.InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            long collectorGroupID = 0L;
            // If a check fails, CheckData has already shown a message, so the form stays open and
            // the user can correct the fields and try again.
            if (this.Work(ref collectorGroupID))
            {
                base.Close();
            }
        }

        private void btnSchedule_Click(object sender, EventArgs e)
        {
            long collectorGroupID = 0L;
            if (this.Work(ref collectorGroupID))
            {
                // The group ID that Work returns is handed to the schedule dialog. The dialog is
                // modal, so it is disposed only after the user closes it, and this form closes
                // after that.
                ScheduleConfig1 config = new ScheduleConfig1();
                config.CollectorGroupID = collectorGroupID;
                config.ShowDialog();
                config.Dispose();
                base.Close();
            }
        }

        /// <summary>
        /// Creates new group and collector objects on every call and fills them step by step. It
        /// stops at the first failed check with a message box, so a false result leaves the objects
        /// only partly filled. The device lookup must come before the OID list and the domain,
        /// because both depend on the device it finds.
        /// </summary>
        private bool CheckData(ref CollectorGroup collectorGroup, ref Collector collector, ref long[] oidList)
        {
            collectorGroup = new CollectorGroup();
            collector = new Collector();
            if (this.txtCollectorName.Text.Trim().Length > 0)
            {
                collectorGroup.CollectorGroupName = this.txtCollectorName.Text.Trim();
            }
            else
            {
                MessageBox.Show("please input the Collector Name!");
                return false;
            }
            // Accepts a whole number, except two or more characters starting with "0", so "0"
            // and "3600" pass but "05" and "abc" are rejected.
            long duration;
            if ((this.txtDuration.Text.Trim().Length != 0) && ((this.txtDuration.Text.Trim().Length < 2) || !this.txtDuration.Text.Trim().Substring(0, 1).Equals("0")) && long.TryParse(this.txtDuration.Text.Trim(), out duration))
            {
                collectorGroup.Duration = duration;
            }
            else
            {
                MessageBox.Show("please input the Duration with number!");
                return false;
            }
            // Interval follows the same leading-zero rule as Duration but is parsed as an int.
            // Because both boxes have MaxLength 5, neither can hold more than 99999.
            int interval;
            if ((this.txtInterval.Text.Trim().Length != 0) && ((this.txtInterval.Text.Trim().Length < 2) || !this.txtInterval.Text.Trim().Substring(0, 1).Equals("0")) && int.TryParse(this.txtInterval.Text.Trim(), out interval))
            {
                collector.TimeInterval = interval;
            }
            else
            {
                MessageBox.Show("please input the Interval with number!");
                return false;
            }
            // Port checks run before the device lookup, so an override that returns false stops
            // the process before any database reads.
            if (!this.CheckPorts(collector))
            {
                return false;
            }
            if (this.txtDeviceIP.Text.Trim().Length == 0)
            {
                MessageBox.Show("please input the Device IP!");
                return false;
            }
            DataFactory factory = DataFactory.CreateFactory();
            Interface1DAO interface1dao = factory.GetInterface1DAO();
            DeviceDAO deviceDAO = factory.GetDeviceDAO();
            SubmapDAO submapDAO = factory.GetSubmapDAO();
            // Doubles each single quote so the IP stays inside the quoted filter text. For
            // example, a'b becomes a''b.
            DataSet ds = interface1dao.GetDataSet("IPAddr = '" + this.txtDeviceIP.Text.Trim().Replace("'", "''") + "'");
            long deviceID = 0L;
            // Only the first table of the returned DataSet is read, both here and in the loop
            // below.
            if ((ds == null) || (ds.Tables[0].Rows.Count == 0))
            {
                MessageBox.Show("no such Device IP existed!");
                return false;
            }
            // When several interface rows share the IP, the largest DeviceID wins. For example,
            // rows with 7 and 12 give 12.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (Convert.ToInt64(ds.Tables[0].Rows[i]["DeviceID"]) > deviceID)
                {
                    deviceID = Convert.ToInt64(ds.Tables[0].Rows[i]["DeviceID"]);
                }
            }
            collector.DeviceID = deviceID;
            Device device = deviceDAO.GetDevice(collector.DeviceID);
            // The list depends on both the device and reportModuleType, so a subclass that changes
            // the module gets different OIDs from the same device.
            oidList = CommonTool.GetOIDList(device, this.reportModuleType);
            if ((oidList == null) || (oidList.Length == 0))
            {
                MessageBox.Show("false Configuration of " + this.reportModuleType + " OID!");
                return false;
            }
            Submap submap = submapDAO.GetSubmap(device.SubmapID);
            // The domain is the ancestor submap that sits just below a top-level map, not the
            // device's own submap.
            collectorGroup.DomainID = this.getIndexParentSubmapID(device.SubmapID, submap.Parentmapid);
            collectorGroup.IfSave = 1;
            // The group is tagged with this machine's local IP, not the device's IP.
            collectorGroup.IPAddress = CommonTool.GetLocalIP();
            return true;
        }

        /// <summary>
        /// Fills the collector's ports to poll. The CPU and memory templates poll none, so PortID
        /// stays empty.
        /// </summary>
        protected virtual bool CheckPorts(Collector collector)
        {
            return true;
        }

        /// <summary>
        /// Walks up the submap chain recursively until the parent's own parent is 0, then returns
        /// the child at that level. Example: with 30 under 20, 20 under 10, and 10 having parent 0,
        /// the call (30, 20) leads to (20, 10), which returns 20.
        /// </summary>
        private long getIndexParentSubmapID(long childSubmapID, long parentSubmapID)
        {
            DataFactory factory = DataFactory.CreateFactory();
            SubmapDAO submapDAO = factory.GetSubmapDAO();
            Submap submap = submapDAO.GetSubmap(parentSubmapID);
            if (submap.Parentmapid == 0L)
            {
                return childSubmapID;
            }
            return this.getIndexParentSubmapID(parentSubmapID, submap.Parentmapid);
        }

        /// <summary>
        /// Sets the default values Duration 3600 and Interval 5, both labelled in seconds, and
        /// wires the three button click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CPUUtilization));
            this.panel1 = new Panel();
            this.btnSchedule = new Button();
            this.btnCancel = new Button();
            this.btnFinish = new Button();
            this.panel2 = new Panel();
            this.txtInterval = new TextBox();
            this.txtDuration = new TextBox();
            this.txtCollectorName = new TextBox();
            this.label14 = new Label();
            this.label9 = new Label();
            this.label8 = new Label();
            this.txtDeviceIP = new TextBox();
            this.label2 = new Label();
            this.label11 = new Label();
            this.label13 = new Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            this.panel1.Controls.Add(this.btnSchedule);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnFinish);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(294, 267);
            this.panel1.TabIndex = 0;
            this.btnSchedule.Location = new Point(45, 235);
            this.btnSchedule.Name = "btnSchedule";
            this.btnSchedule.Size = new Size(75, 23);
            this.btnSchedule.TabIndex = 5;
            this.btnSchedule.Text = "Schedule";
            this.btnSchedule.UseVisualStyleBackColor = true;
            this.btnSchedule.Click += new EventHandler(this.btnSchedule_Click);
            this.btnCancel.Location = new Point(205, 235);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnFinish.Location = new Point(125, 235);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new Size(75, 23);
            this.btnFinish.TabIndex = 6;
            this.btnFinish.Text = "Finish";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new EventHandler(this.btnFinish_Click);
            this.panel2.Controls.Add(this.txtInterval);
            this.panel2.Controls.Add(this.txtDuration);
            this.panel2.Controls.Add(this.txtCollectorName);
            this.panel2.Controls.Add(this.label14);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.txtDeviceIP);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(294, 231);
            this.panel2.TabIndex = 12;
            this.txtInterval.Location = new Point(67, 113);
            this.txtInterval.MaxLength = 5;
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new Size(95, 21);
            this.txtInterval.TabIndex = 4;
            this.txtInterval.Text = "5";
            this.txtDuration.Location = new Point(67, 87);
            this.txtDuration.MaxLength = 5;
            this.txtDuration.Name = "txtDuration";
            this.txtDuration.Size = new Size(95, 21);
            this.txtDuration.TabIndex = 3;
            this.txtDuration.Text = "3600";
            this.txtCollectorName.Location = new Point(111, 21);
            this.txtCollectorName.MaxLength = 50;
            this.txtCollectorName.Name = "txtCollectorName";
            this.txtCollectorName.Size = new Size(142, 21);
            this.txtCollectorName.TabIndex = 1;
            this.label14.AutoSize = true;
            this.label14.Location = new Point(168, 87);
            this.label14.Name = "label14";
            this.label14.Size = new Size(23, 12);
            this.label14.TabIndex = 27;
            this.label14.Text = "(S)";
            this.label9.AutoSize = true;
            this.label9.Location = new Point(168, 116);
            this.label9.Name = "label9";
            this.label9.Size = new Size(23, 12);
            this.label9.TabIndex = 25;
            this.label9.Text = "(S)";
            this.label8.AutoSize = true;
            this.label8.Location = new Point(5, 116);
            this.label8.Name = "label8";
            this.label8.Size = new Size(59, 12);
            this.label8.TabIndex = 23;
            this.label8.Text = "Interval:";
            this.txtDeviceIP.Location = new Point(111, 52);
            this.txtDeviceIP.MaxLength = 50;
            this.txtDeviceIP.Name = "txtDeviceIP";
            this.txtDeviceIP.Size = new Size(142, 21);
            this.txtDeviceIP.TabIndex = 2;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(5, 90);
            this.label2.Name = "label2";
            this.label2.Size = new Size(59, 12);
            this.label2.TabIndex = 19;
            this.label2.Text = "Duration:";
            this.label11.AutoSize = true;
            this.label11.Location = new Point(5, 55);
            this.label11.Name = "label11";
            this.label11.Size = new Size(65, 12);
            this.label11.TabIndex = 17;
            this.label11.Text = "Device IP:";
            this.label13.AutoSize = true;
            this.label13.Location = new Point(5, 24);
            this.label13.Name = "label13";
            this.label13.Size = new Size(95, 12);
            this.label13.TabIndex = 15;
            this.label13.Text = "Collector Name:";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(294, 267);
            base.Controls.Add(this.panel1);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.Name = "CPUUtilization";
            this.Text = "CPUUtilization";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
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

        private bool Work(ref long collectorGroupID)
        {
            // This starting array is replaced by the list that CheckData returns, and it is only
            // used when CheckData succeeds.
            long[] oidList = new long[4];
            CollectorGroup group = null;
            Collector collector = null;
            if (this.CheckData(ref group, ref collector, ref oidList))
            {
                DataFactory factory = DataFactory.CreateFactory();
                CollectorGroupDAO collectorGroupDAO = factory.GetCollectorGroupDAO();
                // The group is added first because the collector's group ID is read from it
                // afterwards. In the same way, the collector is added before the thresholds, which
                // read collector.CollectorID.
                collectorGroupDAO.Add(group);
                collector.CollectorGroupID = group.CollectorGroupID;
                collector.Name = group.CollectorGroupName;
                collector.GetComm = "public";
                collector.IfSetOID = 1;
                collector.StartTime = DateTime.Now;
                CollectorDAO collectorDAO = factory.GetCollectorDAO();
                collectorDAO.Add(collector);
                CollectOIDThresholdDAO collectOIDThresholdDAO = factory.GetCollectOIDThresholdDAO();
                for (int i = 0; i < oidList.Length; i++)
                {
                    if (oidList[i] > 0L)
                    {
                        CollectOIDThreshold threshold = new CollectOIDThreshold();
                        threshold.CollectorID = collector.CollectorID;
                        threshold.OIDID = oidList[i];
                        // Every OID row is stored with the fixed threshold text -1.
                        threshold.ThresholdValue = "-1";
                        collectOIDThresholdDAO.Add(threshold);
                        continue;
                    }
                    // The loop stops at the first entry that is not positive. For example, the
                    // list {11, 12, 0, 13} stores 11 and 12 only.
                    break;
                }
                // The ref parameter is set only on success. On failure the caller's 0 stays
                // unchanged.
                collectorGroupID = group.CollectorGroupID;
                return true;
            }
            return false;
        }
    }
}
