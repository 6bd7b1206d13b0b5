/*
 * Builds a Windows Forms panel that fills its parent, scrolls, and holds one chart from a
 * CreateChart instance.
 */
using System.Windows.Forms;

namespace TubeTracker.Models
{
    public class MyPanel
    {
        private Panel MYPanel = new Panel();
        /// <summary>
        /// One chart builder is kept for the life of this object, and each AddPanel call adds the
        /// chart from its GetChart.
        /// </summary>
        private CreateChart c = new CreateChart();
        public MyPanel()
        {

        }
        public Panel AddPanel()
        {
            // Clearing first means repeated calls on the same panel replace its chart rather than
            // stacking a new one.
            MYPanel.Controls.Clear();
            this.MYPanel.SuspendLayout();
            this.MYPanel.AutoScroll = true;
            // With Dock set to Fill, the parent's layout sizes the panel, so the Location and Size
            // below give way to it.
            this.MYPanel.Dock = DockStyle.Fill;
            this.MYPanel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.MYPanel.Location = new System.Drawing.Point(3, 52);
            this.MYPanel.Name = "pannelvideoview";
            this.MYPanel.Size = new System.Drawing.Size(1346, 114);
            this.MYPanel.TabIndex = 6;
            AddChart();
            this.MYPanel.ResumeLayout(false);
            this.MYPanel.BringToFront();
            return MYPanel;
        }
        private void AddChart()
        {
            MYPanel.Controls.Add(c.GetChart());
        }
    }
}
