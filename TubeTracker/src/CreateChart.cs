using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace TubeTracker
{
    /// <summary>
    /// Builds the line charts of the tabs: one chart area, a title and a legend, on the dark theme.
    /// </summary>
    public class CreateChart
    {
        public Chart GetChart()
        {
            var chart = new Chart { Dock = System.Windows.Forms.DockStyle.Fill, BackColor = Color.FromArgb(33, 35, 60), ForeColor = Color.White };
            chart.ChartAreas.Add(new ChartArea("ChartArea1") { BackColor = Color.FromArgb(33, 35, 60) });
            chart.Titles.Add(new Title());
            chart.Legends.Add(new Legend());
            return chart;
        }
    }
}
