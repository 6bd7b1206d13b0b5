/*
 * Styles a chart series and its chart area, then adds one data point to that series. Every call
 * re-applies the full dark styling, so a history is plotted by calling it once per point with the
 * same series name. The chart must already contain a series named seriesname and at least one
 * chart area, title and legend, because these are reached by name or by index zero. Point labels
 * are shortened with this class's own SetToMillion, while tooltips show the full number and the
 * date.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Globalization;

namespace TubeTracker
{
    class ChartHandler
    {
        /// <summary>
        /// x is an OLE Automation date number, since the tooltips convert it with
        /// DateTime.FromOADate and the axis interval counts in days; y is the plotted value.
        /// </summary>
        public static void CreateChartSrieas(System.Windows.Forms.DataVisualization.Charting.Chart ChartKeyword, string seriesname, Color color, string pointtoltip, double x, Int64 y, int border, int count,string titlename="",bool parent=false)
        {
            ChartKeyword.BringToFront();
            ChartKeyword.Dock = System.Windows.Forms.DockStyle.Fill;
            ChartKeyword.Series[seriesname].Color = color;
            ChartKeyword.Series[seriesname].YValueType = ChartValueType.String;
            ChartKeyword.Series[seriesname].XValueType = ChartValueType.Date;
            ChartKeyword.Series[seriesname].ShadowOffset = 1;
            ChartKeyword.Series[seriesname].IsValueShownAsLabel = true;
            ChartKeyword.Series[seriesname].ToolTip = seriesname;
            ChartKeyword.Series[seriesname].LabelForeColor = Color.White;
            ChartKeyword.Series[seriesname].BackImageTransparentColor = Color.Transparent;
            ChartKeyword.Series[seriesname].LabelToolTip = seriesname;
            ChartKeyword.Series[seriesname].BorderWidth = border;
            ChartKeyword.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Days;
            ChartKeyword.ChartAreas[0].AxisX.LabelStyle.Format = "MMM dd, yy";
            ChartKeyword.ChartAreas[0].AxisX.IntervalOffset = -1;
            ChartKeyword.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.FromArgb(54, 74, 82);
            ChartKeyword.ChartAreas[0].AxisX.MinorGrid.LineColor = Color.FromArgb(54, 74, 82);
            ChartKeyword.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.FromArgb(54, 74, 82);
            ChartKeyword.ChartAreas[0].AxisY.MinorGrid.LineColor = Color.FromArgb(54, 74, 82);
            ChartKeyword.ChartAreas[0].AxisY.Title ="Ranks";
            ChartKeyword.ChartAreas[0].AxisY.TitleForeColor = Color.White;
            ChartKeyword.ChartAreas[0].AxisX.LineColor = Color.FromArgb(54, 74, 82);
            ChartKeyword.ChartAreas[0].AxisY.LineColor = Color.FromArgb(54, 74, 82);
            ChartKeyword.ChartAreas[0].AxisX.LabelStyle.ForeColor = Color.White;
            ChartKeyword.ChartAreas[0].AxisY.LabelStyle.ForeColor = Color.White;
            ChartKeyword.Titles[0].Text = titlename;
            ChartKeyword.Legends[0].Docking = Docking.Right;
            ChartKeyword.Legends[0].LegendStyle = LegendStyle.Column;
            // When count is 1, the chart type set on the series beforehand is kept. Otherwise the
            // series becomes a line, with larger diamond markers for the parent series and smaller
            // circles for the others, both drawn in the series color.
            if (count != 1)
            {
                ChartKeyword.Series[seriesname].ChartType = SeriesChartType.Line;
                if (parent)
                {
                    ChartKeyword.Series[seriesname].MarkerStyle = MarkerStyle.Diamond;
                    ChartKeyword .Series[seriesname].MarkerSize = 8;
                    ChartKeyword.Series[seriesname].MarkerColor = color;

                }
                else
                {
                    ChartKeyword.Series[seriesname].MarkerStyle = MarkerStyle.Circle;
                    ChartKeyword.Series[seriesname].MarkerSize = 5;
                    ChartKeyword.Series[seriesname].MarkerColor = color;
                }
               
            }
            // For the two keyword rank charts, a point is added only when y is positive, so a zero
            // rank leaves a gap. Every other chart filters on x instead: it skips points whose
            // date number is zero or less but accepts any y.
            if (ChartKeyword.Name.CompareTo("ChartKeyword") == 0 || ChartKeyword.Name.CompareTo("chartKeywordRank") == 0)
            {
                if (y > 0)
                {
                    DataPoint pt = new DataPoint(x, y);
                    // For example, y = 1,234,567 gets the label "1M" and tooltips showing
                    // "(1,234,567)" followed by the date.
                    string total = SetToMillion(y);
                    pt.MarkerStyle = MarkerStyle.Circle;
                    pt.Label = total;
                    pt.LabelToolTip = seriesname + " (" + y.ToString("#,##0")+ ") On (" + DateTime.FromOADate(x).ToString("MMM dd, yy") + ")";
                    pt.ToolTip = seriesname + " " + pointtoltip + " (" + y.ToString("#,##0") + ") On (" + DateTime.FromOADate(x).ToString("MMM dd, yy") + ")";
                    ChartKeyword.Series[seriesname].Points.Add(pt);
                    
                }

            }
            else
            {
                if (x > 0)
                {
                    DataPoint pt = new DataPoint(x, y);
                    string total = SetToMillion(y);
                    pt.MarkerStyle = MarkerStyle.Circle;
                    pt.Label = total;
                    pt.LabelToolTip = seriesname + " (" + y.ToString("#,##0") + ") On (" + DateTime.FromOADate(x).ToString("MMM dd, yy") + ")";
                    pt.ToolTip = seriesname + " " + pointtoltip + " (" + y.ToString("#,##0") + ") On (" + DateTime.FromOADate(x).ToString("MMM dd, yy") + ")";
                    ChartKeyword.Series[seriesname].Points.Add(pt);
                    
                }
                
                
            }

        }

        /// <summary>
        /// Uses the same thresholds as AppGlobals.SetToMillion, but zero and negative numbers both
        /// become "0". A negative y on a non-keyword chart is therefore labelled "0".
        /// </summary>
        private static string SetToMillion(Int64 number)
        {
            String shortNumString = "";
            if (number > 0)
            {
                if (number < 1000)
                    shortNumString = number.ToString("#,#", CultureInfo.InvariantCulture);

                else if (number < 1000000)
                    shortNumString = number.ToString("#,##0,K", CultureInfo.InvariantCulture);

                else if (number < 1000000000)
                    shortNumString = number.ToString("#,##0,,M", CultureInfo.InvariantCulture);

                else
                    shortNumString = number.ToString("#,##0,,,B", CultureInfo.InvariantCulture);
                return shortNumString;
            }
            else
                return "0";
        }




    }
}
