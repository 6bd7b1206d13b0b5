/*
 * Gives the Main form a custom ToolStrip look and two private enums that name its chart and grid
 * kinds. MyRenderer hands a MyColors table to the professional renderer base, which reads the
 * overridden colors when drawing menus; every color not overridden keeps the default.
 */
using Microsoft.Win32;
using System.Drawing;
using System.Windows.Forms;

using RestSharp;
using Newtonsoft.Json.Linq;

using System.Data.SqlClient;
using System.Windows.Forms.DataVisualization.Charting;
using Newtonsoft.Json;
using System.Dynamic;

namespace TubeTracker
{
    public partial class Main : Form
    {
        private class MyRenderer : ToolStripProfessionalRenderer
        {
            /// <summary>
            /// The base renderer draws from the table passed here, so changing MyColors changes
            /// every menu using this renderer.
            /// </summary>
            public MyRenderer() : base(new MyColors()) { }
        }
        private class MyColors : ProfessionalColorTable
        {
            /// <summary>
            /// Selected items use one color for the fill and both gradient ends, so the highlight
            /// draws flat.
            /// </summary>
            public override Color MenuItemSelected
            {
                get { return Color.FromArgb(102, 71, 119); }
            }

            public override Color MenuItemSelectedGradientBegin
            {
                get { return Color.FromArgb(102, 71, 119); }
            }

            public override Color MenuItemSelectedGradientEnd
            {
                get { return Color.FromArgb(102, 71, 119); }
            }

            /// <summary>
            /// Pressed items repeat this for their own single color.
            /// </summary>
            public override Color MenuItemPressedGradientMiddle
            {
                get { return Color.FromArgb(39, 33, 61); }
            }

            public override Color MenuItemPressedGradientBegin
            {
                get { return Color.FromArgb(39, 33, 61); }
            }

            public override Color MenuItemPressedGradientEnd
            {
                get { return Color.FromArgb(39, 33, 61); }
            }
        }

        private enum ChartType
        {
            /// <summary>
            /// Starting at 1 numbers the members 1 to 9, leaving 0 unnamed.
            /// </summary>
            KeywordChart = 1,
            KeywordCompetitorChartRank,
            KeywordCompetitorChartView,
            ChannelCompetitorChartView,
            ChannelCompetitorChartSubsCriber,
            VideoCompetitorChartView,
            VideoCompetitorChartLike,
            VideoCompetitorChartDislike,
            VideoCompetitorChartComment
        }

        private enum GridType
        {
            /// <summary>
            /// Unlike ChartType, this enum starts at 0.
            /// </summary>
            KeywordGrid,
            KeywordCompetitorGrid,
            ChannelGrid,
            VideoGrid
        }
    }
}
