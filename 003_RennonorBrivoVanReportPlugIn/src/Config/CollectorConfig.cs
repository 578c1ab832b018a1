/*
 * Lists the configured collectors in a grid, opens a template dialog to add one, and deletes the
 * chosen collector together with everything stored for it. Each dialog and each delete is followed
 * by RefreshList, which re-reads the whole list from the data layer, so the grid shows what is
 * stored rather than anything edited in this form.
 */
namespace Rennonor.BrivoVan.ReportPlugIn.Config
{
    using Rennonor.BrivoVan.ReportPlugIn.Template;
    using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The configured collectors, the templates that add one, and Delete, which removes the chosen
    /// collector with all that belongs to it.
    /// </summary>
    public class CollectorConfig : Form
    {
        private Button btnCPU;
        private Button btnDelete;
        private Button btnMemory;
        private Button btnPort;
        private IContainer components = null;
        private DataGridView dgvCollector;
        private Panel panel1;

        public CollectorConfig()
        {
            this.InitializeComponent();
            this.RefreshList();
        }

        private void RefreshList()
        {
            GridTool.Bind(this.dgvCollector, DataFactory.CreateFactory().GetCollectorDAO().GetCollectorList());
        }

        private void btnTemplate_Click(object sender, EventArgs e)
        {
            // The clicked button picks the dialog: btnCPU opens CPUUtilization, btnMemory opens
            // MemoryUtilization, and any other sender, which here is btnPort, opens
            // PortUtilization.
            Form template = (sender == this.btnCPU) ? new CPUUtilization() : (sender == this.btnMemory) ? (Form)new MemoryUtilization() : new PortUtilization();
            template.ShowDialog();
            this.RefreshList();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // A negative ID means no usable row is selected, and the handler then does nothing.
            long collectorID = GridTool.SelectedID(this.dgvCollector, "CollectorID", "Collector");
            if (collectorID < 0L)
            {
                return;
            }
            DataFactory.CreateFactory().GetCollectorDAO().DeleteAllByCollector(collectorID);
            this.RefreshList();
        }

        private void CollectorConfig_Shown(object sender, EventArgs e)
        {
            // Clearing the selection once the form is shown leaves no row chosen until the user
            // clicks one, so Delete only acts on a row the user picked.
            this.dgvCollector.ClearSelection();
        }

        private void InitializeComponent()
        {
            this.dgvCollector = GridTool.NewGrid("dgvCollector", DockStyle.Fill);
            this.panel1 = new Panel();
            this.btnCPU = new Button();
            this.btnMemory = new Button();
            this.btnPort = new Button();
            this.btnDelete = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.Controls.Add(this.btnCPU);
            this.panel1.Controls.Add(this.btnMemory);
            this.panel1.Controls.Add(this.btnPort);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(600, 40);
            this.btnCPU.Location = new Point(12, 8);
            this.btnCPU.Name = "btnCPU";
            this.btnCPU.Size = new Size(110, 23);
            this.btnCPU.Text = "CPUUtilization";
            this.btnCPU.Click += new EventHandler(this.btnTemplate_Click);
            this.btnMemory.Location = new Point(130, 8);
            this.btnMemory.Name = "btnMemory";
            this.btnMemory.Size = new Size(120, 23);
            this.btnMemory.Text = "MemoryUtilization";
            this.btnMemory.Click += new EventHandler(this.btnTemplate_Click);
            this.btnPort.Location = new Point(258, 8);
            this.btnPort.Name = "btnPort";
            this.btnPort.Size = new Size(110, 23);
            this.btnPort.Text = "PortUtilization";
            this.btnPort.Click += new EventHandler(this.btnTemplate_Click);
            this.btnDelete.Location = new Point(500, 8);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(600, 320);
            base.Controls.Add(this.dgvCollector);
            base.Controls.Add(this.panel1);
            base.Name = "CollectorConfig";
            this.Text = "CollectorConfig";
            this.Shown += new EventHandler(this.CollectorConfig_Shown);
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
