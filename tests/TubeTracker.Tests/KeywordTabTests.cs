/*
 * Drives Main's keyword tab the way a user does. A project is created through AppTest, a keyword
 * and its videos are added with the tab's buttons, and private handlers are invoked through
 * Ui.Call. Every window a handler opens modally is answered by a Ui.Answer call queued before the
 * handler runs, because the handler does not return until that window closes. Work that continues
 * in the background, such as ranking, is awaited with Ui.WaitFor on the grid or the database. Grid
 * assertions read cells by column index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Seldatix;
using Xunit;

namespace TubeTracker.Tests
{
    public class KeywordTabTests : AppTest
    {
        [Fact]
        public void KeywordTabShowsYourVideoAndItsCompetitor()
        {
            // Choosing France at creation gives the keyword grid one region column.
            Main main = CreateProject("Guitar", "France");
            AddKeywordWithVideos(main);
            // RefreshData reloads the grids from the database. Before any ranking, the France
            // column, named by its code FR, reads N/A, and the view count carries a thousands
            // separator.
            Ui.Run(() => main.RefreshData());
            // Columns by index: 0 keyword id, 1 keyword, 2 your video id, 3 competitor video id, 4
            // channel title, 6 views, 8 onward ranks; region columns start at 10.
            var grid = Control<DataGridView>(main, "ComkeywordGrid");
            Assert.Equal(new[] { "guitar lesson", "v007GuitarD", "Guitar Lessons Daily", "881,570", "N/A" }, new[] { Cell(grid, 0, 1), Cell(grid, 0, 2), Cell(grid, 0, 4), Cell(grid, 0, 6), Cell(grid, 0, 10) });
            // The competitor sits on the next row, with its id in column 3.
            Assert.Equal("v037ChordCo", Cell(grid, 1, 3));
            Assert.Equal("FR", Ui.Get(() => grid.Columns[10].Name));
            // The competitor combo shows the video title followed by its id in parentheses.
            Assert.Equal("Guitar Lesson practice routine (v037ChordCo)", Ui.Get(() => Control<ComboBox>(main, "cmbKeywordComVideoURL").Text));
            Assert.Contains("Keyword: guitar lesson", Ui.Get(() => Control<Panel>(main, "panelrank").Controls[0].Text));
            // The view chart is on the tab's second page; your video's series is suffixed (You),
            // and the competitor's carries its title alone.
            Ui.Run(() => Control<TabControl>(main, "TabKeywordChart").SelectedIndex = 1);
            var chart = Control<System.Windows.Forms.DataVisualization.Charting.Chart>(main, "chartKeywordView");
            Assert.Equal(new[] { "Guitar Lesson part 7 (You)", "Guitar Lesson practice routine" }, Ui.Get(() => chart.Series.Select(x => x.Name).ToArray()));
        }

        [Fact]
        public void RankingFillsYouTubeGoogleAndRegionRanks()
        {
            Main main = CreateProject("Guitar", "France");
            AddKeywordWithVideos(main);
            // Ranking runs after the handler returns, so the test polls the grid instead of
            // asserting at once.
            Ui.Run(() => Ui.Call(main, "btnUpdateKeyword_Click"));
            var grid = Control<DataGridView>(main, "ComkeywordGrid");
            // The competitor's row under the keyword is ranked with it.
            Ui.WaitFor(() => grid.Rows.Count > 1 && (grid.Rows[0].Cells[8].Value ?? "").ToString() == "1" && (grid.Rows[1].Cells[8].Value ?? "").ToString() == "2");
            // Your row ranks 1 and the competitor's row ranks 2 in each of columns 8, 9 and 10.
            Assert.Equal(new[] { "1", "1", "1", "2", "2", "2" }, new[] { Cell(grid, 0, 8), Cell(grid, 0, 9), Cell(grid, 0, 10), Cell(grid, 1, 8), Cell(grid, 1, 9), Cell(grid, 1, 10) });
            Assert.Equal("Guitar Lesson part 7 (You)", Ui.Get(() => Control<System.Windows.Forms.DataVisualization.Charting.Chart>(main, "chartKeywordRank").Series[0].Name));

            // Force Check ranks the selected row again, in place of today's rank.
            var rival = new List<int> { Convert.ToInt32(Cell(grid, 1, 0)) };
            // Column 0 holds the keyword id used in keywordrank. After ytrank is zeroed directly
            // in the database, it can only read 2 again if the forced check writes over the stored
            // rank.
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "UPDATE keywordrank SET ytrank = 0 WHERE keywordid = @id", new Dictionary<string, object> { { "id", rival[0] } });
            // Clearing the selection first leaves the competitor row as the only selected row for
            // the handler.
            Ui.Run(() => { grid.ClearSelection(); grid.Rows[1].Selected = true; });
            Ui.Run(() => Ui.Call(main, "btnforceComKeyword_Click"));
            // The wait polls the stored rank, not the grid, so a repaint alone cannot satisfy it.
            Ui.WaitFor(() => KeywordManager.GetKeywordRank(rival, 1).Single().YTRank == 2);
        }

        [Fact]
        public void AddKeywordDialogRanksAtOnce()
        {
            Main main = CreateProject("Guitar", "France");
            // The answer is queued first because the handler shows AddKeyword modally and returns
            // only after the timer tick has filled and accepted it.
            Ui.Answer<AddKeyword>(form =>
            {
                Ui.Field<TextBox>(form, "txtKeyword").Text = "guitar lesson";
                Ui.Field<TextBox>(form, "txtVideo").Text = "https://www.youtube.com/watch?v=v050FretWiz";
                Ui.Field<Button>(form, "btnOK").PerformClick();
            });
            Ui.Run(() => Ui.Call(main, "btnAddKeyword_Click"));
            // The new keyword is ranked in the background, so the test waits for a YouTube rank
            // before reading the single keyword and its one region rank.
            Ui.WaitFor(() => KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, int.MaxValue).Any(x => x.KeyWordRank.YTRank > 0));
            var keyword = KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, int.MaxValue).Single();
            Assert.Equal(new[] { 44, 52, 43 }, new[] { keyword.KeyWordRank.YTRank, keyword.KeyWordRank.GORank, keyword.KeyWordRank.RegionRanks.Single().Rank });
            // The home grid shows the video id in column 2.
            Ui.WaitFor(() => Cell(Control<DataGridView>(main, "KeywordGrid"), 0, 2) == "v050FretWiz");
        }

        [Fact]
        public void SuggestedKeywordsAreSaved()
        {
            Main main = CreateProject("Guitar");
            // Only the head of the answer queue is tried, so SuggestKeyword must be queued before
            // KeywordDetails, the order in which the two windows appear.
            Ui.Answer<SuggestKeyword>(form => Fill(form, "guitar lesson"));
            Ui.Answer<KeywordDetails>(form =>
            {
                var list = Ui.Field<CheckedListBox>(form, "lstKeywords");
                // guitar chords is among the related searches for guitar lesson, so it appears in
                // the list to check.
                list.SetItemChecked(list.Items.IndexOf("guitar chords"), true);
                Ui.Field<Button>(form, "btnOK").PerformClick();
            });
            Ui.Run(() => Ui.Call(main, "btnSuggestKeyword_Click"));
            Ui.WaitFor(() => KeywordManager.GetKeywordName(KeywordManager.Owner.Self, 0).Any(x => x.Name == "guitar chords"));

            // The home grid's suggest button looks up the selected keyword.
            Ui.WaitFor(() => Cell(Control<DataGridView>(main, "KeywordGrid"), 0, 1) == "guitar chords");
            // The second suggestion starts from the selected home-grid row with no query window,
            // so only KeywordDetails is answered. Checking its first item must add a second
            // keyword.
            Ui.Answer<KeywordDetails>(form =>
            {
                Ui.Field<CheckedListBox>(form, "lstKeywords").SetItemChecked(0, true);
                Ui.Field<Button>(form, "btnOK").PerformClick();
            });
            Ui.Run(() => Ui.Call(main, "btnSuggestKeywordWithoutWindow_Click"));
            Ui.WaitFor(() => KeywordManager.GetKeywordName(KeywordManager.Owner.Self, 0).Count == 2);
        }

        [Fact]
        public void RegionsChangeTheGridAndTheCombo()
        {
            Main main = CreateProject("Guitar", "France");
            AddKeywordWithVideos(main);
            // France is unchecked and Japan checked in one dialog, so the grid must both drop FR
            // and gain JP.
            Ui.Answer<AddRegion>(form =>
            {
                var list = Ui.Field<CheckedListBox>(form, "lstRegions");
                list.SetItemChecked(list.Items.IndexOf("France"), false);
                list.SetItemChecked(list.Items.IndexOf("Japan"), true);
                Ui.Field<Button>(form, "btnOK").PerformClick();
            });
            Ui.Run(() => Ui.Call(main, "brnAddRegion_Click"));
            var grid = Control<DataGridView>(main, "ComkeywordGrid");
            // Columns from index 10 on are the region columns; only JP remains.
            Assert.Equal(new[] { "JP" }, Ui.Get(() => grid.Columns.Cast<DataGridViewColumn>().Skip(10).Select(x => x.Name).ToArray()));
            // The region combo is bound to a DataTable whose Display column lists region names.
            Assert.Contains("Japan", Ui.Get(() => ((System.Data.DataTable)Control<ComboBox>(main, "cmbKeywordRegion").DataSource).Rows.Cast<System.Data.DataRow>().Select(x => x["Display"].ToString()).ToArray()));
        }

        [Fact]
        public void KeywordsAndTheirVideosAreRemoved()
        {
            Main main = CreateProject("Guitar");
            AddKeywordWithVideos(main);
            // Each delete asks for confirmation, so a Yes answer is queued before each handler.
            // Without one, the step would time out after a minute.
            Ui.AnswerMessage(DialogResult.Yes);
            Ui.Run(() => Ui.Call(main, "btnDeleteCompetitorVideo_Click"));
            // With its only competitor gone, the combo falls back to its placeholder text.
            Assert.Equal("No Video found", Ui.Get(() => Control<ComboBox>(main, "cmbKeywordComVideoURL").Text));
            Ui.AnswerMessage(DialogResult.Yes);
            Ui.Run(() => Ui.Call(main, "btnDeleteUserVideo_Click"));
            // Removing your video after the competitor leaves no keyword videos at all.
            Assert.Empty(VideoManager.GetAllKeywordVideoCollection);
            Ui.AnswerMessage(DialogResult.Yes);
            Ui.Run(() => Ui.Call(main, "btnDeleteKeyword_Click"));
            Assert.Empty(KeywordManager.GetKeywordName(KeywordManager.Owner.Self, 0));
            // Deleting the last keyword leaves the grid with its placeholder row.
            Assert.Equal("No Keywords found", Cell(Control<DataGridView>(main, "ComkeywordGrid"), 0, 1));
        }

        [Fact]
        public void TwoKeywordsWithTheSameVideoKeepTheirOwn()
        {
            Main main = CreateProject("Guitar");
            AddKeywordWithVideos(main);
            Ui.Answer<AddVideo>(form => Fill(form, "guitar scales"));
            Ui.Run(() => Ui.Call(main, "btnAddUserKeyword_Click"));
            // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so the
            // handler is called directly to switch the tab to guitar scales.
            Ui.Run(() => { Control<ComboBox>(main, "cmbKeywordtext").SelectedIndex = 1; Ui.Call(main, "cmbKeywordtext_SelectionChangeCommitted"); });
            Ui.Answer<AddVideo>(form => Fill(form, "https://www.youtube.com/watch?v=v007GuitarD"));
            Ui.Run(() => Ui.Call(main, "btnAddUserVideo_Click"));
            Ui.Answer<AddVideo>(form => Fill(form, "https://www.youtube.com/watch?v=v050FretWiz"));
            Ui.Run(() => Ui.Call(main, "btnAddCompVideo_Click"));
            // The competitor combo now shows guitar scales' own competitor, not guitar lesson's.
            Assert.Equal("Guitar Scales in 10 minutes (v050FretWiz)", Ui.Get(() => Control<ComboBox>(main, "cmbKeywordComVideoURL").Text));

            Ui.AnswerMessage(DialogResult.Yes);
            // Deleting the selected keyword, guitar scales, must keep the shared video's
            // statistics and leave guitar lesson with only its own competitor.
            Ui.Run(() => Ui.Call(main, "btnDeleteKeyword_Click"));
            var lesson = KeywordManager.GetKeywordName(KeywordManager.Owner.Self, 0).Single();
            Assert.Equal(881570, VideoManager.GetVideo(lesson.VideoID).ViewCount);
            Assert.Equal(new[] { "v037ChordCo" }, VideoManager.GetVideosCollection(VideoManager.Owner.Yours, lesson.VideoID, 0).Select(x => x.VideoID));
        }

        [Fact]
        public void KeywordsAreExported()
        {
            Main main = CreateProject("Guitar");
            AddKeywordWithVideos(main);
            // The export reads the grid, so the data is refreshed first. The assertion skips the
            // file's first line, and the next line starts with the keyword, title, full watch URL
            // and unformatted views.
            Ui.Run(() => main.RefreshData());
            Ui.AnswerFile(FilePath("keywords.csv"));
            Ui.Run(() => Ui.Call(main, "btnExportKeyword_Click"));
            Assert.StartsWith("guitar lesson,Guitar Lesson part 7,https://www.youtube.com/watch?v=v007GuitarD,881570", File.ReadAllLines(FilePath("keywords.csv"))[1]);
        }

        /// <summary>
        /// Empty grids hold one placeholder row, which the handlers test before they act.
        /// </summary>
        [Fact]
        public void EmptyGridsShowPlaceholderRows()
        {
            // With no keywords, both keyword grids hold a placeholder row.
            Main main = CreateProject("Guitar");
            Assert.Equal("No Keywords found", Cell(Control<DataGridView>(main, "KeywordGrid"), 0, 1));
            Assert.Equal("No Keywords found", Cell(Control<DataGridView>(main, "ComkeywordGrid"), 0, 1));
            // No file answer is queued. If a save dialog opened ahead of the message, it would not
            // match the queue's head and the step would time out.
            Ui.AnswerMessage(DialogResult.OK);
            Ui.Run(() => Ui.Call(main, "btnExportKeyword_Click"));
            // The competitor video grid is on the second page of CompatitorTab.
            Ui.Run(() => Control<TabControl>(main, "CompatitorTab").SelectedIndex = 1);
            Assert.Equal("No videos found", Cell(Control<DataGridView>(main, "ComVideoGrid"), 0, 1));
            Ui.AnswerMessage(DialogResult.OK);
            Ui.Run(() => Ui.Call(main, "btnExportVideo_Click"));
            // Neither empty export wrote a file.
            Assert.Empty(Directory.GetFiles(Folder, "*.csv"));
        }

        [Fact]
        public void AKeywordWithoutVideoHasNoRowAndTakesYourVideo()
        {
            Main main = CreateProject("Guitar");
            Ui.Answer<AddVideo>(form => Fill(form, "guitar lesson"));
            Ui.Run(() => Ui.Call(main, "btnAddUserKeyword_Click"));
            Ui.Run(() => main.RefreshData());
            // A keyword with no video yields no rows at all, unlike the placeholder row an empty
            // project shows.
            Assert.Equal(0, Ui.Get(() => Control<DataGridView>(main, "ComkeywordGrid").Rows.Count));
            // No video is selected while the keyword has none.
            Assert.Null(Ui.Get(() => Control<ComboBox>(main, "cmbKeywordVideo").SelectedValue));
            Ui.Answer<AddVideo>(form => Fill(form, "https://www.youtube.com/watch?v=v007GuitarD"));
            Ui.Run(() => Ui.Call(main, "btnAddUserVideo_Click"));
            // The video added afterwards is attached to the existing keyword.
            Assert.Equal("v007GuitarD", VideoManager.GetVideo(KeywordManager.GetKeywordName(KeywordManager.Owner.Self, 0).Single().VideoID).VideoID);
        }
    }
}
