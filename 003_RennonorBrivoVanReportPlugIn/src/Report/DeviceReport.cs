/*
 * Shows the device inventory in a single grid that fills the form; DeviceReportManage supplies the
 * rows and this form only binds them.
 */
namespace Rennonor.BrivoVan.ReportPlugIn.Report
{
    using Rennonor.BrivoVan.ReportPlugInManagement.Tools;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The device inventory: type, firmware, IP address and resource number of each device.
    /// </summary>
    public class DeviceReport : Form
    {
        private IContainer components = null;
        private DataGridView dgvDevice;

        public DeviceReport()
        {
            this.InitializeComponent();
            // The data is read once here, so the grid does not change while the form stays open.
            GridTool.Bind(this.dgvDevice, DeviceReportManage.GetDeviceReportData(""));
        }

        private void InitializeComponent()
        {
            this.dgvDevice = GridTool.NewGrid("dgvDevice", DockStyle.Fill);
            this.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(600, 320);
            base.Controls.Add(this.dgvDevice);
            base.Name = "DeviceReport";
            this.Text = "Inventory";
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
