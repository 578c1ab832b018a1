/*
 * Lists running collectors in the top grid; Show loads the selected collector's detail into the
 * middle grid and its collected data into the bottom one. The running list is read only once, when
 * the form is built.
 */
namespace Rennonor.BrivoVan.ReportPlugIn.Report
{
    using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The running collectors; Show lists the chosen one's device details and collected values.
    /// </summary>
    public class CollectorReport : Form
    {
        private Button btnShow;
        private IContainer components = null;
        private DataGridView dgvData;
        private DataGridView dgvDetail;
        private DataGridView dgvRun;
        private Panel panel1;

        public CollectorReport()
        {
            this.InitializeComponent();
            GridTool.Bind(this.dgvRun, DataFactory.CreateFactory().GetCollectorDAO().GetCollectorRunList());
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            long collectorID = GridTool.SelectedID(this.dgvRun, "CollectorID", "Collector");
            if (collectorID < 0L)
            {
                return;
            }
            DataFactory factory = DataFactory.CreateFactory();
            GridTool.Bind(this.dgvDetail, factory.GetCollectorDAO().GetCollectorDetailInfo(collectorID));
            // The filter is built as text, e.g. CollectorID 42 gives CollectorID = 42.
            GridTool.Bind(this.dgvData, factory.GetCollectDataDAO().GetDataSet("CollectorID = " + collectorID));
        }

        private void CollectorReport_Shown(object sender, EventArgs e)
        {
            this.dgvRun.ClearSelection();
        }

        /// <summary>
        /// Docked controls are laid out in reverse order of adding. So dgvRun, 150 high, takes the
        /// top, then the button panel, then dgvDetail, 110 high, and dgvData fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvRun = GridTool.NewGrid("dgvRun", DockStyle.Top);
            this.dgvDetail = GridTool.NewGrid("dgvDetail", DockStyle.Top);
            this.dgvData = GridTool.NewGrid("dgvData", DockStyle.Fill);
            this.panel1 = new Panel();
            this.btnShow = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.dgvRun.Height = 150;
            this.dgvDetail.Height = 110;
            this.panel1.Controls.Add(this.btnShow);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(680, 36);
            this.btnShow.Location = new Point(12, 6);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new Size(75, 23);
            this.btnShow.Text = "Show";
            this.btnShow.Click += new EventHandler(this.btnShow_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(680, 480);
            base.Controls.Add(this.dgvData);
            base.Controls.Add(this.dgvDetail);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.dgvRun);
            base.Name = "CollectorReport";
            this.Text = "CollectorReport";
            this.Shown += new EventHandler(this.CollectorReport_Shown);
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
