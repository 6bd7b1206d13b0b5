// Stand-in for the chart control of System.Windows.Forms.DataVisualization, whose Mono build throws
// NotImplementedException as soon as a ChartArea or Series is added. Only the members TubeTracker
// calls: the chart keeps its series and their points and draws them plainly (lines over the first
// chart area, the title above, the legend on the right). On Windows the build uses the framework's
// own assembly instead.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AxisEnabled { Auto, True, False }
    public enum ChartValueType { Auto, Double, Single, Int32, Int64, UInt32, UInt64, String, DateTime, Date, Time, DateTimeOffset }
    public enum DateTimeIntervalType { Auto, Number, Years, Months, Weeks, Days, Hours, Minutes, Seconds, Milliseconds, NotSet }
    public enum Docking { Top, Right, Bottom, Left }
    public enum LegendStyle { Column, Row, Table }
    public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross, Star4, Star5, Star6, Star10 }
    public enum SeriesChartType { Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine, Bar, StackedBar, StackedBar100, Column }

    public class Chart : Control
    {
        public Chart()
        {
            DoubleBuffered = true;
            Series = new SeriesCollection(this);
        }

        public SeriesCollection Series { get; private set; }
        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public Collection<Title> Titles { get; } = new Collection<Title>();
        public Collection<Legend> Legends { get; } = new Collection<Legend>();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            using (var text = new SolidBrush(ForeColor))
            {
                string title = Titles.Count > 0 ? Titles[0].Text : "";
                g.DrawString(title, Font, text, 4, 2);
                int legendWidth = Legends.Count > 0 && Series.Count > 0 ? 160 : 0;
                var area = new Rectangle(50, 22, Math.Max(10, Width - 70 - legendWidth), Math.Max(10, Height - 50));
                var axis = ChartAreas.Count > 0 ? ChartAreas[0] : new ChartArea();
                using (var pen = new Pen(axis.AxisX.LineColor))
                {
                    g.DrawRectangle(pen, area);
                }
                var points = Series.SelectMany(s => s.Points).ToList();
                if (points.Count > 0)
                {
                    double minX = points.Min(p => p.XValue), maxX = points.Max(p => p.XValue);
                    double minY = Math.Min(0, points.Min(p => p.YValue)), maxY = points.Max(p => p.YValue);
                    Func<DataPoint, PointF> place = p =>
                    {
                        float fx = maxX == minX ? 0.5f : (float)((p.XValue - minX) / (maxX - minX));
                        float fy = maxY == minY ? 0.5f : (float)((p.YValue - minY) / (maxY - minY));
                        return new PointF(area.Left + fx * area.Width, axis.AxisY.IsReversed ? area.Top + fy * area.Height : area.Bottom - fy * area.Height);
                    };
                    g.DrawString(FormatX(minX, axis), Font, text, area.Left, area.Bottom + 4);
                    g.DrawString(FormatX(maxX, axis), Font, text, area.Right - 60, area.Bottom + 4);
                    g.DrawString(maxY.ToString("#,##0"), Font, text, 0, axis.AxisY.IsReversed ? area.Bottom - 12 : area.Top);
                    // Every series is drawn as a polyline with 6-pixel dots, whatever its
                    // ChartType, MarkerStyle or MarkerSize. The library instead draws columns,
                    // bars and the other types by ChartType and shapes its markers by MarkerStyle.
                    foreach (var series in Series)
                    {
                        var xy = series.Points.Select(place).ToArray();
                        using (var pen = new Pen(series.Color, Math.Max(1, series.BorderWidth)))
                        using (var brush = new SolidBrush(series.Color))
                        {
                            if (xy.Length > 1)
                                g.DrawLines(pen, xy);
                            foreach (var p in xy)
                                g.FillEllipse(brush, p.X - 3, p.Y - 3, 6, 6);
                        }
                        for (int i = 0; i < xy.Length; i++)
                            g.DrawString(series.Points[i].Label, Font, text, xy[i].X + 3, xy[i].Y - 14);
                    }
                }
                int y = area.Top;
                if (legendWidth > 0)
                {
                    foreach (var series in Series)
                    {
                        using (var brush = new SolidBrush(series.Color))
                            g.FillRectangle(brush, Width - legendWidth, y + 4, 10, 10);
                        g.DrawString(series.Name, Font, text, Width - legendWidth + 14, y);
                        y += 18;
                    }
                }
            }
        }

        static string FormatX(double x, ChartArea area)
        {
            // The stub picks date labels when IntervalType is Days or X is above 30000. The
            // library goes by the series' XValueType instead.
            return area.AxisX.IntervalType == DateTimeIntervalType.Days || x > 30000
                ? DateTime.FromOADate(x).ToString(area.AxisX.LabelStyle.Format ?? "d") : x.ToString();
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        readonly Chart _chart;

        internal SeriesCollection(Chart chart)
        {
            _chart = chart;
        }

        public Series this[string name]
        {
            get { return this.First(s => s.Name == name); }
        }

        /// <summary>
        /// Like the real collection, a second series of the same name is refused.
        /// </summary>
        public Series Add(string name)
        {
            var series = new Series { Name = name };
            Add(series);
            return series;
        }

        protected override void InsertItem(int index, Series item)
        {
            if (this.Any(s => s.Name == item.Name))
                throw new ArgumentException("A series named '" + item.Name + "' already exists.");
            base.InsertItem(index, item);
            _chart.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _chart.Invalidate();
        }
    }

    public class Series
    {
        public string Name { get; set; }
        public Color Color { get; set; } = Color.SteelBlue;
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public int ShadowOffset { get; set; }
        /// <summary>
        /// The stub stores this but never draws it. When it is true, the library writes each
        /// point's Y value beside the point; the stub writes only the point's Label.
        /// </summary>
        public bool IsValueShownAsLabel { get; set; }
        public string ToolTip { get; set; }
        public Color LabelForeColor { get; set; }
        public Color BackImageTransparentColor { get; set; }
        public string LabelToolTip { get; set; }
        public int BorderWidth { get; set; } = 1;
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; }
        public Color MarkerColor { get; set; }
        public Collection<DataPoint> Points { get; } = new Collection<DataPoint>();
    }

    public class DataPoint
    {
        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValue = yValue;
        }

        public double XValue { get; set; }
        public double YValue { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public string Label { get; set; }
        public string LabelToolTip { get; set; }
        public string ToolTip { get; set; }
    }

    public class ChartArea
    {
        public ChartArea() : this("ChartArea1") { }

        public ChartArea(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisX2 { get; } = new Axis();
    }

    public class Axis
    {
        public AxisEnabled Enabled { get; set; }
        public bool IsReversed { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public double IntervalOffset { get; set; }
        public string Title { get; set; }
        public Color TitleForeColor { get; set; }
        /// <summary>
        /// The stub defaults this to gray, while the library's default axis line color is black.
        /// </summary>
        public Color LineColor { get; set; } = Color.Gray;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid();
    }

    public class LabelStyle
    {
        public string Format { get; set; }
        public Color ForeColor { get; set; }
    }

    public class Grid
    {
        public Color LineColor { get; set; }
    }

    public class Title
    {
        public string Text { get; set; }
    }

    public class Legend
    {
        public Docking Docking { get; set; }
        public LegendStyle LegendStyle { get; set; }
    }
}
