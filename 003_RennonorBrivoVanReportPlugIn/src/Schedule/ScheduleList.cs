/*
 * Lists every task from the task table. Delete removes the selected task and then the schedule it
 * refers to, and re-reads the list.
 */
namespace Rennonor.BrivoVan.ReportPlugIn.Schedule
{
    using Rennonor.BrivoVan.ReportPlugInManagement.Engine;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The tasks with their schedules; Delete removes the chosen task and its schedule.
    /// </summary>
    public class ScheduleList : Form
    {
        private Button btnDelete;
        private IContainer components = null;
        private DataGridView dgvTask;
        private Panel panel1;

        public ScheduleList()
        {
            this.InitializeComponent();
            this.RefreshList();
        }

        private void RefreshList()
        {
            GridTool.Bind(this.dgvTask, DataFactory.CreateFactory().GetTaskDAO().GetDataSet(""));
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            long taskID = GridTool.SelectedID(this.dgvTask, "TaskID", "Task");
            if (taskID < 0L)
            {
                return;
            }
            // Taken from the ScheduleID column of the same selected row, before either delete
            // runs.
            long scheduleID = Convert.ToInt64(this.dgvTask.SelectedRows[0].Cells["ScheduleID"].Value);
            DataFactory factory = DataFactory.CreateFactory();
            factory.GetTaskDAO().Delete(taskID);
            // The task is deleted first; if that throws, the schedule is kept.
            factory.GetScheduleDAO().Delete(scheduleID);
            this.RefreshList();
        }

        private void ScheduleList_Shown(object sender, EventArgs e)
        {
            this.dgvTask.ClearSelection();
        }

        private void InitializeComponent()
        {
            this.dgvTask = GridTool.NewGrid("dgvTask", DockStyle.Fill);
            this.panel1 = new Panel();
            this.btnDelete = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(600, 40);
            this.btnDelete.Location = new Point(500, 8);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(600, 320);
            base.Controls.Add(this.dgvTask);
            base.Controls.Add(this.panel1);
            base.Name = "ScheduleList";
            this.Text = "ScheduleManage";
            this.Shown += new EventHandler(this.ScheduleList_Shown);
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
