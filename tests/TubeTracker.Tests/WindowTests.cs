/*
 * Checks the detail windows, menu actions and the daily refresh when a project is reopened. Tests
 * drive Main through its click handlers, find newly opened forms through Opened, and read settings
 * and database rows directly. The last test closes the project, backdates stats with SQL and
 * reopens it through the Start window.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Seldatix;
using TubeTracker.Forms;
using Xunit;

namespace TubeTracker.Tests
{
    public class WindowTests : AppTest
    {
        /// <summary>
        /// Single throws when no form of type T is open or more than one is, so each lookup also
        /// proves exactly one window opened.
        /// </summary>
        static T Opened<T>() where T : Form
        {
            return Ui.Get(() => Application.OpenForms.OfType<T>().Single());
        }

        [Fact]
        public void DetailWindowsShowTheSelectedRows()
        {
            Main main = CreateProject("Guitar");
            AddKeywordWithVideos(main);
            Ui.Run(() => Ui.Call(main, "btnUpdateKeyword_Click"));
            Ui.WaitFor(() => KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, int.MaxValue).Single().KeyWordRank.YTRank == 1);
            // RefreshData runs after the rank is updated, so the detail window opened next reads
            // the new rank.
            Ui.Run(() => main.RefreshData());
            Ui.Run(() => Ui.Call(main, "OpenComKeywordDetials_Click"));
            var keyword = Opened<ViewKeywordDetails>();
            // The first grid row shows today's date formatted "MMM dd, yy" and the rank 1 set by
            // the update.
            Assert.Equal(new object[] { DateTime.Now.ToString("MMM dd, yy"), 1 }, Ui.Get(() => new[] { keyword.Controls.OfType<DataGridView>().Single().Rows[0].Cells[0].Value, keyword.Controls.OfType<DataGridView>().Single().Rows[0].Cells[1].Value }));

            Ui.Run(() => Control<TabControl>(main, "CompatitorTab").SelectedIndex = 2);
            Ui.Run(() => Ui.Call(main, "ViewChannelDetails"));
            Assert.Equal("41,000", Ui.Get(() => Opened<ViewChannelDetails>().Controls.OfType<DataGridView>().Single().Rows[0].Cells[2].Value));

            Ui.Run(() => Control<TabControl>(main, "CompatitorTab").SelectedIndex = 1);
            Ui.Answer<AddVideo>(form => Fill(form, "https://www.youtube.com/watch?v=v007GuitarD"));
            Ui.Run(() => Ui.Call(main, "btnAddVideo_Click"));
            Ui.Run(() => Ui.Call(main, "ViewVideoDetails_Click"));
            Assert.Equal("881,570", Ui.Get(() => Opened<ViewVideoData>().Controls.OfType<DataGridView>().Single().Rows[0].Cells[1].Value));
        }

        [Fact]
        public void MenusToggleThePanelAndCloseTheProjectKeepingTheSize()
        {
            Main main = CreateProject("Guitar");
            Ui.Run(() =>
            {
                var item = Control<ToolStripMenuItem>(main, "toolStripMenuItem1");
                // The item is unchecked before its handler runs, which makes the handler hide
                // LeftPanel.
                item.Checked = false;
                Ui.Call(main, "toolStripMenuItem1_Click");
            });
            Assert.False(Ui.Get(() => Control<Panel>(main, "LeftPanel").Visible));
            Ui.Run(() => main.Size = new System.Drawing.Size(1100, 700));
            // Closing asks for confirmation, so the Yes answer is queued first.
            Ui.AnswerMessage(DialogResult.Yes);
            Ui.Run(() => Ui.Call(main, "closeProjectToolStripMenuItem_Click"));
            // The size is stored as "width,height" under /settings/windowsize, and a newly created
            // Main opens at that size.
            Assert.Equal("1100,700", MRU.GetAllTag("/settings/windowsize"));
            Assert.True(Ui.Get(() => AppGlobals.Start.Visible && !main.Visible));
            Assert.Equal(new System.Drawing.Size(1100, 700), Ui.Get(() => new Main().Size));
        }

        /// <summary>
        /// A project opened a day after its last check is refreshed by Main's timer: ranks, the
        /// missed day of both video stores, and the channels.
        /// </summary>
        [Fact]
        public void OpeningAProjectRefreshesItsDailyData()
        {
            Main main = CreateProject("Guitar");
            AddKeywordWithVideos(main);
            Ui.Run(() => Control<TabControl>(main, "CompatitorTab").SelectedIndex = 1);
            Ui.Answer<AddVideo>(form => Fill(form, "https://www.youtube.com/watch?v=v007GuitarD"));
            Ui.Run(() => Ui.Call(main, "btnAddVideo_Click"));
            Dispose();
            // All three stats tables are moved back two days between Dispose() and reopening, so
            // the open finds missed days to fill.
            foreach (string table in new[] { "videostats", "videotabstats", "channelstats" })
            {
                DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "UPDATE " + table + " SET statdate = date('now', 'localtime', '-2 day')", null);
            }

            Start start = ShowStart();
            Ui.Run(() => Ui.Field<ListView>(start, "listViewFiles").Items[0].Selected = true);
            Ui.Run(() => Ui.Call(start, "BtnOpenSelectedClick"));
            Ui.WaitFor(() => KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, int.MaxValue).Single().KeyWordRank.YTRank == 1);
            // Videos 1 and 2 in the keyword store and video 1 in the video tab must all carry
            // today's date before counting.
            Ui.WaitFor(() => VideoManager.GetLastVideo(1).AddOn == DateTime.Now.Date && VideoManager.GetLastVideo(2).AddOn == DateTime.Now.Date && VideoManager.GetLastVideoTab(1).AddOn == DateTime.Now.Date);
            Ui.WaitFor(() => ChannelManager.GetChannel(ChannelManager.Owner.MyChannel).LatestVideoCheckDate == DateTime.Now.Date);
            // Each video goes from one row to three, for days -2, -1 and today, so two videos give
            // 6 rows in videostats and one video gives 3 in videotabstats.
            Assert.Equal(6, (long)DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, "SELECT COUNT(*) FROM videostats"));
            Assert.Equal(3, (long)DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, "SELECT COUNT(*) FROM videotabstats"));
        }
    }
}
