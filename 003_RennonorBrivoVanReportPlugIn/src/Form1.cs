/*
 * Shows one button per keyword window in a top-down column, and each click opens that window as a
 * modal dialog.
 */
namespace Rennonor.BrivoVan.ReportPlugIn
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The window with no keyword: a button for each keyword window that needs no further argument.
    /// </summary>
    public class Form1 : Form
    {
        private IContainer components = null;
        private FlowLayoutPanel panel1;

        public Form1()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The window comes from a factory, so every click builds a fresh form. A button for
        /// CollectorConfig is named btnCollectorConfig and labelled with the keyword.
        /// </summary>
        private void AddButton(EnumCommandArgs keyword, Func<Form> window)
        {
            Button button = new Button();
            button.Name = "btn" + keyword;
            button.Size = new Size(160, 28);
            button.Text = keyword.ToString();
            button.Click += delegate { window().ShowDialog(); };
            this.panel1.Controls.Add(button);
        }

        private void InitializeComponent()
        {
            this.panel1 = new FlowLayoutPanel();
            this.SuspendLayout();
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.FlowDirection = FlowDirection.TopDown;
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(10);
            this.AddButton(EnumCommandArgs.CollectorConfig, () => new Config.CollectorConfig());
            this.AddButton(EnumCommandArgs.StartupCollector, () => new Run.StartupCollector());
            this.AddButton(EnumCommandArgs.CollectorReport, () => new Report.CollectorReport());
            this.AddButton(EnumCommandArgs.ScheduleManage, () => new Schedule.ScheduleList());
            this.AddButton(EnumCommandArgs.CPUUtilization, () => new Template.CPUUtilization());
            this.AddButton(EnumCommandArgs.MemoryUtilization, () => new Template.MemoryUtilization());
            this.AddButton(EnumCommandArgs.PortUtilization, () => new Template.PortUtilization());
            this.AddButton(EnumCommandArgs.Inventory, () => new Report.DeviceReport());
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(190, 300);
            base.Controls.Add(this.panel1);
            base.MaximizeBox = false;
            base.Name = "Form1";
            this.Text = "ReportPlugIn";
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
