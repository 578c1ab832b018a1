namespace Rennonor.BrivoVan.ReportPlugIn
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// The list windows' grid: shows a table with no row chosen, and gives the chosen row's value.
    /// </summary>
    public static class GridTool
    {
        public static void Bind(DataGridView grid, DataSet dataSet)
        {
            grid.DataSource = (dataSet == null) ? null : dataSet.Tables[0];
            grid.ClearSelection();
        }

        /// <summary>
        /// The chosen row's value of the column as a number, or -1 after telling the user to choose
        /// a row.
        /// </summary>
        public static long SelectedID(DataGridView grid, string column, string what)
        {
            if (grid.SelectedRows.Count == 0)
            {
                MessageBox.Show("please select a " + what + "!");
                return -1L;
            }
            return Convert.ToInt64(grid.SelectedRows[0].Cells[column].Value);
        }

        /// <summary>
        /// A read-only grid that chooses whole rows, one at a time.
        /// </summary>
        public static DataGridView NewGrid(string name, DockStyle dock)
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            grid.Dock = dock;
            grid.MultiSelect = false;
            grid.Name = name;
            grid.ReadOnly = true;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            return grid;
        }
    }
}
