/*
 * Base window for the read-only detail views. Subclasses pass a title and the column headers to
 * the constructor, then add rows to the protected grid. Each row's values go into columns in the
 * order the headers were given.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TubeTracker.Forms
{
    /// <summary>
    /// The layout the detail windows share: a heading over one read-only table.
    /// </summary>
    public class DetailsWindow : Form
    {
        protected readonly DataGridView grid = new DataGridView
        {
            Name = "grid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        /// <summary>
        /// One grid column is made per header, in order, so the values in each Rows.Add call must
        /// follow that order.
        /// </summary>
        public DetailsWindow(string title, params string[] columns)
        {
            Text = title;
            ClientSize = new Size(620, 420);
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.FromArgb(33, 35, 60);
            grid.ColumnCount = columns.Length;
            for (int i = 0; i < columns.Length; i++)
            {
                grid.Columns[i].HeaderText = columns[i];
            }
            Controls.Add(grid);
            // The heading is added after the grid so it docks at the top and the grid fills the
            // rest.
            Controls.Add(new Label { Text = title, Dock = DockStyle.Top, Height = 30, ForeColor = Color.White, Font = new Font("Segoe UI", 12F, FontStyle.Bold) });
        }
    }
}
