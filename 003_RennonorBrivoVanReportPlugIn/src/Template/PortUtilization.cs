namespace Rennonor.BrivoVan.ReportPlugIn.Template
{
    using Rennonor.BrivoVan.ReportPlugInManagement.DataEntity;
    using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// The CPUUtilization template for the port commands (EnumReportModuleType.PortUtilization),
    /// with the ports to poll.
    /// </summary>
    public class PortUtilization : CPUUtilization
    {
        private Label labelPorts;
        private TextBox txtPorts;

        public PortUtilization()
        {
            this.reportModuleType = EnumReportModuleType.PortUtilization;
            this.labelPorts = new Label();
            this.txtPorts = new TextBox();
            // Placed under the Interval row, which the form has already laid out and scaled.
            Control interval = this.panel2.Controls["txtInterval"];
            Control intervalLabel = this.panel2.Controls["label8"];
            int gap = interval.Top - this.panel2.Controls["txtDuration"].Bottom;
            this.labelPorts.AutoSize = true;
            this.labelPorts.Location = new Point(intervalLabel.Left, intervalLabel.Top + interval.Height + gap);
            this.labelPorts.Name = "labelPorts";
            this.labelPorts.Text = "Ports (1,3):";
            this.txtPorts.Location = new Point(interval.Left, interval.Bottom + gap);
            this.txtPorts.MaxLength = 50;
            this.txtPorts.Name = "txtPorts";
            this.txtPorts.Size = interval.Size;
            this.txtPorts.TabIndex = 5;
            this.panel2.Controls.Add(this.labelPorts);
            this.panel2.Controls.Add(this.txtPorts);
            base.Name = "PortUtilization";
            this.Text = "PortUtilization";
        }

        /// <summary>
        /// The ports are kept in Collector.PortID as a comma-separated list, as CollectorThread
        /// reads it. For example, "1, 3" is stored as "1,3".
        /// </summary>
        protected override bool CheckPorts(Collector collector)
        {
            string ports = this.txtPorts.Text.Replace(" ", "");
            if (!Regex.IsMatch(ports, @"^\d+(,\d+)*$"))
            {
                MessageBox.Show("please input the Ports with numbers separated by commas!");
                return false;
            }
            collector.PortID = ports;
            return true;
        }
    }
}
