/*
 * Drives the main window's video and channel competitor tabs end to end. Each test builds a
 * "Guitar" project, adds videos or channels through their dialogs, then checks grids, chart
 * series, database rows and exported CSV files. VideoTab and ChannelTab set up the shared starting
 * state. Several tests then backdate stats rows with SQL so that an update has missed days to
 * fill. Dialog answers are registered before the click that opens the dialog, and background work
 * is awaited with Ui.WaitFor before asserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Seldatix;
using Xunit;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;

namespace TubeTracker.Tests
{
    public class VideoAndChannelTabTests : AppTest
    {
        /// <summary>
        /// Returns the chart's series names in order, so assertions check both which series exist
        /// and their order.
        /// </summary>
        static string[] SeriesOf(Chart chart)
        {
            return Ui.Get(() => chart.Series.Select(x => x.Name).ToArray());
        }

        /// <summary>
        /// Your video v007GuitarD with competitor v037ChordCo on the video tab.
        /// </summary>
        Main VideoTab()
        {
            Main main = CreateProject("Guitar");
            // The video tab is index 1 and the channel tab index 2; ChannelTab and WindowTests use
            // the same indexes.
            Ui.Run(() => Control<TabControl>(main, "CompatitorTab").SelectedIndex = 1);
            Ui.Answer<AddVideo>(form => Fill(form, "https://www.youtube.com/watch?v=v007GuitarD"));
            // Your own video goes in through btnAddVideo_Click and the competitor through
            // btnAddComVideo_Click, and the grid lists them in that order, row 0 then row 1.
            Ui.Run(() => Ui.Call(main, "btnAddVideo_Click"));
            Ui.Answer<AddVideo>(form => Fill(form, "https://www.youtube.com/watch?v=v037ChordCo"));
            Ui.Run(() => Ui.Call(main, "btnAddComVideo_Click"));
            return main;
        }

        Main ChannelTab()
        {
            Main main = CreateProject("Guitar");
            Ui.Run(() => Control<TabControl>(main, "CompatitorTab").SelectedIndex = 2);
            Ui.Answer<AddCompetitorChannel>(form => Fill(form, "https://www.youtube.com/user/chordcorner"));
            Ui.Run(() => Ui.Call(main, "btnAddCompetitor_Click"));
            return main;
        }

        /// <summary>
        /// Casts to long because SQLite returns COUNT(*) boxed as a 64-bit integer, and unboxing to
        /// any other numeric type would throw.
        /// </summary>
        static long Count(string query)
        {
            return (long)DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query);
        }

        [Fact]
        public void VideoTabTracksAVideoAndItsCompetitor()
        {
            Main main = VideoTab();
            var grid = Control<DataGridView>(main, "ComVideoGrid");
            // Row 0 holds your video with its id in column 1, while the competitor row below shows
            // its id in column 2.
            Assert.Equal(new[] { "v007GuitarD", "Guitar Lesson part 7", "881,570" }, new[] { Cell(grid, 0, 1), Cell(grid, 0, 4), Cell(grid, 0, 6) });
            Assert.Equal("v037ChordCo", Cell(grid, 1, 2));
            Assert.Equal(new[] { "Guitar Lesson part 7 (You)", "Guitar Lesson practice routine" }, SeriesOf(Control<Chart>(main, "chartVideoView")));
            // The comment chart is only checked after its tab, index 2, is selected.
            Ui.Run(() => Control<TabControl>(main, "TabChartVideo").SelectedIndex = 2);
            Assert.Contains("Guitar Lesson part 7 (You)", SeriesOf(Control<Chart>(main, "chartvideoComment")));

            // Each delete asks for confirmation, so a Yes answer is queued before every delete
            // click.
            Ui.AnswerMessage(DialogResult.Yes);
            Ui.Run(() => Ui.Call(main, "btnDeleteCompVideo_Click"));
            Assert.Equal(1, Ui.Get(() => grid.Rows.Count));
            Ui.AnswerMessage(DialogResult.Yes);
            Ui.Run(() => Ui.Call(main, "btnDeleteVideo_Click"));
            // With both videos gone the grid keeps a single placeholder row, whose text sits where
            // a video id was.
            Assert.Equal("No videos found", Cell(grid, 0, 1));
        }

        [Fact]
        public void UpdatingVideoStatisticsFillsTheMissedDays()
        {
            Main main = VideoTab();
            // Moves every video stat back three days and lowers views by 3000. With two videos and
            // days -3 through today, 2 × 4 = 8 rows are expected, and 3000 spread over three days
            // gives a daily change of 1000.
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "UPDATE videotabstats SET statdate = date('now', 'localtime', '-3 day'), views = views - 3000", null);
            Ui.Run(() => Ui.Call(main, "btnUpdateVideoRanking_Click"));
            Ui.WaitFor(() => Count("SELECT COUNT(*) FROM videotabstats") == 8);
            VideoManager.Video own = VideoManager.GetVideoTab(1);
            Assert.Equal(new long[] { 881570, 1000 }, new[] { own.ViewCount, own.ChangeViews });

            var grid = Control<DataGridView>(main, "ComVideoGrid");
            // Only row 0 is selected, so the forced update targets one video.
            Ui.Run(() => { grid.ClearSelection(); grid.Rows[0].Selected = true; });
            Ui.Run(() => Ui.Call(main, "btnforceUpdateVideoTabRanking_Click"));
            Ui.WaitFor(() => Ui.Get(() => Control<ToolStripStatusLabel>(main, "toolStripStatusLabel1").Text) == "Completed");
            // The forced update runs on a day that already has rows, so the count stays at 8.
            Assert.Equal(8, Count("SELECT COUNT(*) FROM videotabstats"));
        }

        [Fact]
        public void SuggestedVideosAreAdded()
        {
            Main main = VideoTab();
            // The suggestion dialog is confirmed as shown, then the first listed video is checked,
            // giving two competitors and three grid rows.
            Ui.Answer<SuggestVideo>(form => Ui.Field<Button>(form, "btnOK").PerformClick());
            Ui.Answer<VideoDetails>(form =>
            {
                Ui.Field<CheckedListBox>(form, "lstVideos").SetItemChecked(0, true);
                Ui.Field<Button>(form, "btnOK").PerformClick();
            });
            Ui.Run(() => Ui.Call(main, "btnSuggestedVideo_Click"));
            Ui.WaitFor(() => VideoManager.GetVideosTabCollection(VideoManager.Owner.Competitor, 1, 0).Count == 2);
            Ui.WaitFor(() => Control<DataGridView>(main, "ComVideoGrid").Rows.Count == 3);
        }

        [Fact]
        public void VideosAreExported()
        {
            Main main = VideoTab();
            Ui.AnswerFile(FilePath("videos.csv"));
            Ui.Run(() => Ui.Call(main, "btnExportVideo_Click"));
            string[] lines = File.ReadAllLines(FilePath("videos.csv"));
            Assert.Equal(3, lines.Length);
            // The competitor video was added second, so it is the last line.
            Assert.StartsWith("Guitar Lesson practice routine,https://www.youtube.com/watch?v=v037ChordCo,Chord Corner", lines[2]);
        }

        [Fact]
        public void ChannelTabAddsAndRemovesCompetitors()
        {
            Main main = ChannelTab();
            var grid = Control<DataGridView>(main, "ComChannelGrid");
            // Row 0 is your channel, which came with the project, since ChannelTab adds only the
            // competitor.
            Assert.Equal(new[] { "UCGuitarDailyxxxxxxxxxxx", "Guitar Lessons Daily", "41,000" }, new[] { Cell(grid, 0, 1), Cell(grid, 0, 3), Cell(grid, 0, 8) });
            Assert.Equal(new[] { "UCChordCornerxxxxxxxxxxx", "Chord Corner" }, new[] { Cell(grid, 1, 2), Cell(grid, 1, 3) });
            Assert.Equal(new[] { "Guitar Lessons Daily (You)", "Chord Corner" }, SeriesOf(Control<Chart>(main, "chartChannelView")));
            Ui.Run(() => Control<TabControl>(main, "TABChannelChart").SelectedIndex = 1);
            Assert.Contains("Guitar Lessons Daily (You)", SeriesOf(Control<Chart>(main, "chartChannelSubscriber")));

            // Index 1 in the URL combo picks the competitor, so the delete leaves only your
            // channel.
            Ui.Run(() => Control<ComboBox>(main, "cmbCompatitorChannelURL").SelectedIndex = 1);
            Ui.AnswerMessage(DialogResult.Yes);
            Ui.Run(() => Ui.Call(main, "btnDeleteChannel_Click"));
            Assert.Equal(new[] { "Guitar Lessons Daily" }, ChannelManager.GetAllChannelCollection.Select(x => x.Title));
        }

        /// <summary>
        /// Your channel checked last three weeks ago: the views chart leaves it out of a week and
        /// shows it in a month, chosen in the chart's own period combo.
        /// </summary>
        [Fact]
        public void ChannelViewsChartFollowsItsPeriod()
        {
            Main main = ChannelTab();
            // Only channel 1, your channel, is backdated; the competitor keeps today's row.
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "UPDATE channelstats SET statdate = date('now', 'localtime', '-20 day') WHERE channelid = 1", null);
            var chart = Control<Chart>(main, "chartChannelView");
            // RefreshData is called after each period change so the chart is rebuilt for the
            // chosen range before it is read.
            Ui.Run(() => main.RefreshData());
            Assert.Equal(new[] { "Chord Corner" }, SeriesOf(chart));
            Ui.Run(() => Control<ComboBox>(main, "cmbChannelView").SelectedItem = "1 Month");
            Ui.Run(() => main.RefreshData());
            Assert.Equal(new[] { "Guitar Lessons Daily (You)", "Chord Corner" }, SeriesOf(chart));
        }

        [Fact]
        public void ChannelStatisticsAreUpdated()
        {
            Main main = ChannelTab();
            // Both channels go back one day with 500 fewer subscribers. After updating,
            // ChangeSubscriber is 500 and each channel has two rows, 2 × 2 = 4.
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "UPDATE channelstats SET statdate = date('now', 'localtime', '-1 day'), subscribers = subscribers - 500", null);
            Ui.Run(() => Ui.Call(main, "btnUpdateChannelCompetitor_Click"));
            // The update runs in the background, so the wait ends only when every channel's check
            // date is today.
            Ui.WaitFor(() => ChannelManager.GetAllChannelCollection.All(x => x.LatestVideoCheckDate == DateTime.Now.Date));
            Assert.Equal(500, ChannelManager.GetChannelByid(2).ChangeSubscriber);

            var grid = Control<DataGridView>(main, "ComChannelGrid");
            // Column 9 of the competitor row shows the 500 change once the grid has refreshed.
            Ui.WaitFor(() => Cell(grid, 1, 9) == "500");
            Ui.Run(() => { grid.ClearSelection(); grid.Rows[1].Selected = true; });
            Ui.Run(() => Ui.Call(main, "btnforceChannelUpdate_Click"));
            // The status label shows the title of the channel being force-updated, here the
            // selected row 1.
            Ui.WaitFor(() => Ui.Get(() => Control<ToolStripStatusLabel>(main, "toolStripStatusLabel2").Text) == "Chord Corner");
            // The forced update adds no row for a day already stored, so the count stays at 4.
            Assert.Equal(4, Count("SELECT COUNT(*) FROM channelstats"));
        }

        [Fact]
        public void SuggestedCompetitorsAreAdded()
        {
            Main main = CreateProject("Guitar");
            Ui.Answer<SuggestCompetitor>(form =>
            {
                Ui.Field<NumericUpDown>(form, "numTotal").Value = 3;
                Ui.Field<Button>(form, "btnOK").PerformClick();
            });
            Ui.Answer<CompetingDetails>(form =>
            {
                var list = Ui.Field<CheckedListBox>(form, "lstChannels");
                // The entry is found by prefix because its list text may carry more after the
                // name.
                list.SetItemChecked(list.Items.Cast<string>().ToList().FindIndex(x => x.StartsWith("Fret Wizard")), true);
                Ui.Field<Button>(form, "btnOK").PerformClick();
            });
            Ui.Run(() => Ui.Call(main, "btnSuggestedCompetitor_Click"));
            Ui.WaitFor(() => ChannelManager.GetAllChannelCollection.Any(x => x.URL == "UCFretWizardxxxxxxxxxxxx" && x.Owner == ChannelManager.Owner.Competitor && x.Subscriber == 320000));
        }

        [Fact]
        public void ChannelsAreExported()
        {
            Main main = ChannelTab();
            Ui.AnswerFile(FilePath("channels.csv"));
            Ui.Run(() => Ui.Call(main, "btnExportChannel_Click"));
            // The exported line holds the title, the full channel URL built from its id, the
            // Competitor owner and the statistics columns.
            Assert.Contains("Chord Corner,https://www.youtube.com/channel/UCChordCornerxxxxxxxxxxx,Competitor,14,0,3100000,0,52000,0", File.ReadAllLines(FilePath("channels.csv")));
        }
    }
}
