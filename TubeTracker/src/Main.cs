/*
 * Fills the keyword competitor grid and draws keyword rank or view charts for the main form's
 * keyword section. LoadKeyWordCompetitorGrid joins keyword records from KeywordManager with video
 * records from VideoManager. It makes one grid row per keyword whose video is found, plus one rank
 * column per entry in AppGlobals.dctregion. setKeywordChart reads the selected keyword, competitor
 * and period from the form's combo boxes and passes them to LoadCompetitorKeywordChartData. That
 * method rebuilds the chart's series from either rank history or daily view history. Rank series
 * names come from the Display text of the two video combo boxes, so those combos feed the chart as
 * well as the user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Seldatix;
namespace TubeTracker {
    public partial class Main : Form {
        #region Keywords

        /// <summary>
        /// Rebuilds ComkeywordGrid for keyword keywordid. Rows come from the keyword collection
        /// with parent 0 followed by the one for parentid. A keyword becomes a row only when
        /// VideoManager returns a video with a non-empty VideoID. Rows for an owned, top-level
        /// video carry the keyword name and put the video ID in column 2. Other rows leave the name
        /// empty and put the video ID in column 3. Columns 8 and 9 hold YTRank and GORank, and
        /// columns from 10 on hold one rank per region. The method ends by restoring the row
        /// selection from _lastKeywordComindex.
        /// </summary>
        private void LoadKeyWordCompetitorGrid(KeywordManager.Owner type, int keywordid, int parentid)
        {
            // Columns are created by count below rather than from a data source.
            // AllowUserToAddRows is switched on so the grid keeps its new-row placeholder, which
            // is the template cloned for each added row.
            ComkeywordGrid.AutoGenerateColumns = false;
            ComkeywordGrid.Rows.Clear();
            ComkeywordGrid.AllowUserToAddRows = true;
            ComkeywordGrid.Refresh();
          
            // presetcolCount starts after the ten fixed columns (indices 0 to 9) and walks the
            // region columns as they are named.
            int presetcolCount = 10;

            // Raising ColumnCount adds plain columns; for example, three regions give 13 columns,
            // with indices 10 to 12 for the regions in dctregion's value order.
            ComkeywordGrid.ColumnCount = AppGlobals.dctregion.Values.Count + 10;


            foreach (var element in AppGlobals.dctregion.Values)
            {
               
                // Each region column keeps its RegionID in Tag. The rank loops below parse it back
                // with Int32.Parse(Tag.ToString()) to match region ranks to columns, so the Tag
                // text must stay an integer.
                ComkeywordGrid.Columns[presetcolCount].ToolTipText = element.DisplayName;
                ComkeywordGrid.Columns[presetcolCount].Name = element.RegionCode;
                ComkeywordGrid.Columns[presetcolCount].Tag = element.RegionID;
                presetcolCount++;
            }

            // With no regions only the ten fixed columns exist, so they are stretched to fill the
            // grid width.
            if (ComkeywordGrid.ColumnCount <= 10)
                ComkeywordGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Yourkeywordrow counts the rows added so far. Rows.Add places rows before the new-row
            // placeholder, so Rows[Yourkeywordrow] is that placeholder on each pass.
            int Yourkeywordrow = 0;
            // The two collections are concatenated with no merging. Keywords under parent 0 come
            // before those under parentid in the grid, and a keyword returned by both lookups gets
            // two rows.
            var Keysdata = KeywordManager.GetKeywordCollection(type, int.MaxValue, keywordid, 0);
            Keysdata.AddRange(KeywordManager.GetKeywordCollection(type, int.MaxValue, keywordid, parentid));
            if (Keysdata.Count > 0)
            {
               



                foreach (KeywordManager.Keyword element in Keysdata)
                {
                    var keyword = element;
                    // A keyword whose video lookup returns null, or whose video has an empty
                    // VideoID, is skipped and adds no row.
                    var Video = VideoManager.GetVideo(keyword.VideoID);
                    if (Video != null)
                    {
                        if (!string.IsNullOrEmpty(Video.VideoID))
                        {
                            // collectionrow is the next region cell to write; it starts at the
                            // first region column and advances once for each region column filled.
                            int collectionrow = 10;
                      
                                var video = Video;
                                // Cloning the placeholder gives a detached row with the grid's
                                // full column layout, so its cells can be filled before Rows.Add.
                                var row = (DataGridViewRow)ComkeywordGrid.Rows[Yourkeywordrow].Clone();
                            

                            // Only an owned video with ParentID 0 gets the keyword-name form of
                            // the row. Every other video, including an owned one that has a
                            // parent, takes the else branch.
                            if (video.owner == VideoManager.Owner.Yours && video.ParentID == 0)
                            {


                                row.Cells[0].Value =
                                    keyword.ID;
                                row.Cells[1].Value =
                                   keyword.Name;
                                row.Cells[1].Tag = keyword.Name;
                                // The name cell is indented by 10 pixels and left-aligned, and its
                                // Tag and tooltip repeat the full name.
                                row.Cells[1].Style.Padding = new Padding(10, 0, 0, 0);
                                row.Cells[1].ToolTipText = keyword.Name;
                                row.Cells[1].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                row.Cells[2].Value = video.VideoID;
                                row.Cells[2].ToolTipText = "Video ID: " + video.VideoID;

                                row.Cells[2].Tag = video.VideoID;

                                row.Cells[4].Value =
                                    video.ChannelTitle;
                                row.Cells[4].ToolTipText = "Channel Title :" + video.ChannelTitle;
                                row.Cells[4].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                row.Cells[4].Tag = video.ChannelTitle;

                                row.Cells[5].Value = video.Title;
                                row.Cells[5].ToolTipText = video.Title;
                                row.Cells[5].Tag = video.Title;

                                // Value holds text grouped by thousands (1234567 shows as
                                // 1,234,567), while Tag keeps the raw number.
                                row.Cells[6].Value = video.ViewCount.ToString("#,##0");
                                row.Cells[6].Tag = video.ViewCount;
                                row.Cells[6].ToolTipText = "Total Views : " + video.ViewCount.ToString("#,##0");


                                row.Cells[7].Value = video.ChangeViews.ToString("#,##0");
                                // AppGlobals.GetStyles maps a number to the font and color used
                                // for today's views. This branch passes ChangeViews; the else
                                // branch passes ChangeViewsDiff.
                                var fontsample = AppGlobals.GetStyles(video.ChangeViews);
                                row.Cells[7].Style.Font = fontsample.font;
                                row.Cells[7].Style.ForeColor = fontsample.color;
                                row.Cells[7].Tag = video.ChangeViews;
                                row.Cells[7].ToolTipText = "Today Views : " + video.ChangeViews.ToString("#,##0");


                                row.Cells[8].Value = keyword.KeyWordRank.YTRank;
                                row.Cells[8].Tag = keyword.KeyWordRank.YTRank;
                                row.Cells[8].ToolTipText = keyword.KeyWordRank.YTRank.ToString();
                                // A rank of 0 still shows as 0 in the cell, but its tooltip reads
                                // "Not in top 100".
                                if (keyword.KeyWordRank.YTRank == 0)
                                {
                                    row.Cells[8].ToolTipText = "Not in top 100";
                                }
                                row.Cells[9].Value = keyword.KeyWordRank.GORank;
                                row.Cells[9].Tag = keyword.KeyWordRank.GORank;
                                row.Cells[9].ToolTipText = keyword.KeyWordRank.GORank.ToString();
                                // Same zero-rank tooltip rule for the GORank column.
                                if (keyword.KeyWordRank.GORank == 0)
                                {
                                    row.Cells[9].ToolTipText = "Not in top 100";
                                }
                                // For each region column, the inner loop stops at the first rank
                                // whose RegionID equals the column's Tag and writes that rank. If
                                // no rank in the list has that RegionID, the first pass writes N/A
                                // instead. A rank that matches neither test just moves on to the
                                // next rank, so each column gets exactly one cell and
                                // collectionrow stays equal to rawgrid. For example, columns
                                // tagged 5 and 7 with ranks only for region 7 give N/A in column
                                // 10 and the region 7 rank in column 11.
                                if (keyword.KeyWordRank.RegionRanks.Count > 0)
                                {

                                            for (int rawgrid = 10; rawgrid <= ComkeywordGrid.Columns.Count - 1; rawgrid++)
                                            {
                                                foreach (var rankregion in keyword.KeyWordRank.RegionRanks)
                                                {
                                                    if (rankregion.RegionID ==
                                                        Int32.Parse(ComkeywordGrid.Columns[rawgrid].Tag.ToString()))
                                                    {
                                                        row.Cells[collectionrow].Value = rankregion.Rank;
                                                        row.Cells[collectionrow].Tag = rankregion.Rank;
                                                        row.Cells[collectionrow].ToolTipText = rankregion.Rank.ToString();
                                                        if (rankregion.Rank == 0)
                                                        {
                                                            row.Cells[collectionrow].ToolTipText = "Not in top 100";
                                                        }

                                                        ++collectionrow;
                                                        break;
                                                    }
                                                    else if (
                                                        !keyword.KeyWordRank.RegionRanks.Any(x =>
                                                            x.RegionID == Int32.Parse(ComkeywordGrid.Columns[rawgrid].Tag.ToString())))
                                                    {
                                                        row.Cells[collectionrow].Value = "N/A";
                                                        row.Cells[collectionrow].Tag = "not check";
                                                        row.Cells[collectionrow].ToolTipText =
                                                            "Not checked yet";
                                                        ++collectionrow;
                                                        break;
                                                    }
                                                }
                                            }

                                }
                                else
                                {
                                    // Without any region ranks, every column from collectionrow to
                                    // the last is marked N/A, with the Tag "not check".
                                    for (int rc = collectionrow; rc <= ComkeywordGrid.ColumnCount - 1; rc++)
                                    {
                                        row.Cells[rc].Value = "N/A";
                                        row.Cells[rc].Tag = "not check";
                                        row.Cells[rc].ToolTipText = "Not checked yet";
                                    }
                                }

                                // Adding the row and bumping Yourkeywordrow keeps the next Clone
                                // aimed at the new-row placeholder.
                                ComkeywordGrid.Rows.Add(row);
                                ++Yourkeywordrow;
                            }
                            else
                            {
                                // Rows for other videos leave cells 1 and 2 empty and carry the
                                // video ID in column 3. The remaining cells follow the owned-video
                                // branch, with the title cell also left-aligned.
                                row.Cells[0].Value = keyword.ID;
                                row.Cells[3].Value = video.VideoID;
                                row.Cells[3].ToolTipText = "Video ID: " + video.VideoID;
                                row.Cells[3].Tag = video.VideoID;

                                row.Cells[4].Value =
                                    video.ChannelTitle;
                                row.Cells[4].ToolTipText = "Channel Title :" + video.ChannelTitle;
                                row.Cells[4].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                row.Cells[4].Tag = video.ChannelTitle;

                                row.Cells[5].Value = video.Title;
                                row.Cells[5].ToolTipText = video.Title;
                                row.Cells[5].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                row.Cells[5].Tag = video.Title;
                                row.Cells[6].Value = video.ViewCount.ToString("#,##0");
                                row.Cells[6].Tag = video.ViewCount;
                                row.Cells[6].ToolTipText = "Total Views : " + video.ViewCount.ToString("#,##0");
                                row.Cells[7].Value = video.ChangeViews.ToString("#,##0");
                                row.Cells[7].Tag = video.ChangeViews;
                                // Here the style is chosen from ChangeViewsDiff, while the text
                                // shown is still ChangeViews.
                                var fontsample = AppGlobals.GetStyles(video.ChangeViewsDiff);
                                row.Cells[7].Style.Font = fontsample.font;
                                row.Cells[7].Style.ForeColor = fontsample.color;
                                row.Cells[7].ToolTipText = "Today Views : " + video.ChangeViews.ToString("#,##0");

                                row.Cells[8].Value = keyword.KeyWordRank.YTRank;
                                row.Cells[8].Tag = keyword.KeyWordRank.YTRank;
                                row.Cells[8].ToolTipText = keyword.KeyWordRank.YTRank.ToString();
                                if (keyword.KeyWordRank.YTRank == 0)
                                {
                                    row.Cells[8].ToolTipText = "Not in top 100";
                                }
                                row.Cells[9].Value = keyword.KeyWordRank.GORank;
                                row.Cells[9].Tag = keyword.KeyWordRank.GORank;
                                row.Cells[9].ToolTipText = keyword.KeyWordRank.GORank.ToString();
                                if (keyword.KeyWordRank.GORank == 0)
                                {
                                    row.Cells[9].ToolTipText = "Not in top 100";
                                }
                                // Same per-region fill as the owned-video branch: one cell per
                                // region column, holding either the matched rank or N/A.
                                if (keyword.KeyWordRank.RegionRanks.Count > 0)
                                {

                                               for (int rawgrid = 10; rawgrid <= ComkeywordGrid.Columns.Count - 1; rawgrid++)
                                                {
                                                    foreach (var rankregion in keyword.KeyWordRank.RegionRanks)
                                                    {
                                                        if (rankregion.RegionID ==
                                                            Int32.Parse(ComkeywordGrid.Columns[rawgrid].Tag.ToString()))
                                                        {
                                                            row.Cells[collectionrow].Value = rankregion.Rank;
                                                            row.Cells[collectionrow].Tag = rankregion.Rank;
                                                            row.Cells[collectionrow].ToolTipText = rankregion.Rank.ToString();
                                                            if (rankregion.Rank == 0)
                                                            {
                                                                row.Cells[collectionrow].ToolTipText = "Not in top 100";
                                                            }

                                                            ++collectionrow;
                                                            break;
                                                        }
                                                        else if (
                                                            !keyword.KeyWordRank.RegionRanks.Any(x =>
                                                                x.RegionID == Int32.Parse(ComkeywordGrid.Columns[rawgrid].Tag.ToString())))
                                                        {
                                                            row.Cells[collectionrow].Value = "N/A";
                                                            row.Cells[collectionrow].Tag = "not check";
                                                            row.Cells[collectionrow].ToolTipText =
                                                                "Not checked yet";
                                                            ++collectionrow;
                                                            break;
                                                        }
                                                    }
                                                }

                                }
                                else
                                {
                                    for (int rc = collectionrow; rc <= ComkeywordGrid.ColumnCount - 1; rc++)
                                    {
                                        row.Cells[rc].Value = "N/A";
                                        row.Cells[rc].Tag = "not check";
                                        row.Cells[rc].ToolTipText = "Not checked yet";
                                    }
                                }
                                ComkeywordGrid.Rows.Add(row);
                                ++Yourkeywordrow;
                            }
                        }
                    }
                }
            }
            else
            {
                // The loop runs once. It clones the placeholder at index 0 and writes "No Keywords
                // found" into every column, so an empty keyword list still shows one row.
                for (int i = 0; i < 1; i++)
                {
                    DataGridViewRow row = (DataGridViewRow)ComkeywordGrid.Rows[i].Clone();
                    for (int j = 0; j < ComkeywordGrid.ColumnCount; j++)
                    {
                        row.Cells[j].Value = "No Keywords found";
                    }

                    ComkeywordGrid.Rows.Add(row);
                }
            }



            // Fixed widths for the name, channel and title columns. These indices always exist
            // because the grid has at least ten columns.
            ComkeywordGrid.Columns[1].Width = 200;
            ComkeywordGrid.Columns[4].Width = 200;
            ComkeywordGrid.Columns[5].Width = 200;
            ComkeywordGrid.ClearSelection();
            // The stored index is selected when it is below Rows.Count, which here still counts
            // the placeholder because adding is still allowed. Otherwise the field is reset to the
            // last row index, so the next load starts from a position inside the grid.
            if (ComkeywordGrid.Rows.Count > _lastKeywordComindex)
            {
                ComkeywordGrid.Rows[_lastKeywordComindex].Selected = true;
            }
            else
            {
                _lastKeywordComindex = ComkeywordGrid.Rows.Count - 1;
                ComkeywordGrid.Rows[_lastKeywordComindex].Selected = true;
            }
            // Switching adding off removes the placeholder row, so users cannot type new rows into
            // the grid.
            ComkeywordGrid.AllowUserToAddRows = false;



        }

        /// <summary>
        /// Clears chartKeyword and refills it for keyword keywordid and video videoid. Rank mode
        /// reads ranks for the keyword and its child keywords over the given days. It draws your
        /// video as one series and competitors as others, picking GORank, YTRank or a per-region
        /// rank from the region combo. Any other Keytype draws daily view changes from
        /// VideoManager. Competitor is "All" to draw every competitor, or a name to draw just that
        /// one. With no usable data, a single "Data not Found" series is drawn instead.
        /// </summary>
        private void LoadCompetitorKeywordChartData(Chart chartKeyword, int keywordid,
        int videoid, KeywordManager.KeywordType Keytype, string Competitor, int days)
        {
            int totalCounts;
            List<string> videonameList = new List<string>();
            // listOfkeys holds keywordid followed by the IDs of self-owned keywords whose ParentID
            // is keywordid; for example, keyword 12 with children 30 and 31 gives [12, 30, 31].
            var listOfkeys = new List<Int32>();
            chartKeyword.Series.Clear();
            listOfkeys.Add(keywordid);
            // subKeywordlist joins the parent-0 collection with the keywordid collection. The
            // ParentID filter below picks only the child IDs for the rank query, but the whole
            // merged list is walked when plotting.
            var subKeywordlist = KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, Int32.MaxValue, keywordid, 0);
            subKeywordlist.AddRange(KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, Int32.MaxValue, keywordid, keywordid));
            listOfkeys.AddRange(subKeywordlist.Where(x => x.ParentID == keywordid).Select(y => y.ID).ToList());


            // Rank charts reverse the Y axis so that smaller rank numbers sit higher, and they
            // show only the primary X axis.
            if (Keytype == KeywordManager.KeywordType.Rank)
            {
                var database = KeywordManager.GetKeywordRank(listOfkeys, days);
                chartKeyword.ChartAreas[0].AxisY.IsReversed = true;
                chartKeyword.ChartAreas[0].AxisX2.Enabled = AxisEnabled.False;
                chartKeyword.ChartAreas[0].AxisX.Enabled = AxisEnabled.True;
                chartKeyword.ChartAreas[0].AxisX.IsReversed = false;
                // All four conditions must hold before anything is plotted. An empty keyword list,
                // a zero keyword or video ID, or no rank rows all lead to the placeholder series.
                if (subKeywordlist != null && subKeywordlist.Count > 0 &&
                     keywordid > 0 && videoid > 0 && database.Count > 0)
                {



                    // totalCounts is the merged keyword count, and it is passed to every
                    // CreateChartSrieas call in rank mode.
                    totalCounts = subKeywordlist.Count;
                    foreach (KeywordManager.Keyword element in subKeywordlist)
                    {
                        foreach (KeywordManager.KeywordRank DbRow in database)
                        {
                            // The combo's DataSource is cast again for each keyword and rank-row
                            // pair, so it must be a DataTable with ID and Display columns, or
                            // null.
                            DataTable dtYourVideo = (DataTable)this.cmbKeywordVideo.DataSource;
                            if (dtYourVideo != null && dtYourVideo.Rows.Count > 0)
                            {
                                foreach (DataRow rowds in dtYourVideo.Rows)
                                {
                                    int currentVideo = Convert.ToInt32(rowds["ID"]);
                                    // Display text is cut before its last '(' and the space ahead
                                    // of it: "My clip (abc)" gives LastIndexOf 8, then
                                    // Substring(0, 7) gives "My clip". Any Display value other
                                    // than the two placeholder texts needs '(' at index 1 or
                                    // later; otherwise Substring gets a negative length and
                                    // throws.
                                    string url = rowds["Display"].ToString();
                                    if (url != "All" && url != "No video found")
                                        url = url.Substring(0, url.LastIndexOf('(') - 1);
                                    // Your own series only takes rank rows of the top-level
                                    // keyword (ParentID 0), and only from the combo row that is
                                    // the chosen video.
                                    if (currentVideo == videoid && DbRow.KeywordID == element.ID && element.ParentID == 0)
                                    {
                                        // A selected region value of 87 plots GORank, and 86 plots
                                        // YTRank, both under the name with " (You)" appended.
                                        // videonameList makes sure each series is added once
                                        // before points are appended to it.
                                        if (Convert.ToInt32(cmbKeywordRegion.SelectedValue) == 87)
                                        {
                                            if (!videonameList.Exists(x => x == url + " (You)"))
                                            {
                                                videonameList.Add(url + " (You)");
                                                chartKeyword.Series.Add(url + " (You)");
                                            }
                                            ChartHandler.CreateChartSrieas(chartKeyword, url + " (You)",
                                                Color.FromArgb(255, 29, 35),
                                                "Rank", DbRow.Date.ToOADate(), DbRow.GORank, 2, totalCounts, Competitor, false);
                                        }
                                        if (Convert.ToInt32(cmbKeywordRegion.SelectedValue) == 86)
                                        {
                                            if (!videonameList.Exists(x => x == url + " (You)"))
                                            {
                                                videonameList.Add(url + " (You)");
                                                chartKeyword.Series.Add(url + " (You)");
                                            }
                                            ChartHandler.CreateChartSrieas(chartKeyword, url + " (You)",
                                                Color.FromArgb(255, 29, 35),
                                                "Rank", DbRow.Date.ToOADate(), DbRow.YTRank, 2, totalCounts, Competitor, true);
                                        }
                                    }
                                }


                            }
                            // A competitor row is matched against the keyword's own VideoID and
                            // only takes child keywords of keywordid. This ties each competitor
                            // video to its child keyword's ranks.
                            DataTable dtCVideo = (DataTable)this.cmbKeywordComVideoURL.DataSource;
                            if (dtCVideo != null && dtCVideo.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dtCVideo.Rows)
                                {
                                    int currentVideo = Convert.ToInt32(dr["ID"]);
                                    string url = dr["Display"].ToString();
                                    if (url != "All")
                                        url = url.Substring(0, url.LastIndexOf('(') - 1);
                                    // With Competitor "All", every matching combo row gets its own
                                    // blue series. Otherwise only the row whose trimmed Display
                                    // equals Competitor is plotted.
                                    if (Competitor == "All")
                                    {
                                        if (currentVideo == element.VideoID && DbRow.KeywordID == element.ID
                                            && element.ParentID == keywordid)
                                        {
                                            if (Convert.ToInt32(cmbKeywordRegion.SelectedValue) == 87)
                                            {
                                                if (!videonameList.Exists(x => x == url))
                                                {
                                                    videonameList.Add(url);
                                                    chartKeyword.Series.Add(url);
                                                }
                                                ChartHandler.CreateChartSrieas(chartKeyword, url,
                                                    Color.Blue,
                                                    "Rank", DbRow.Date.ToOADate(), DbRow.GORank, 2, totalCounts, Competitor, true);
                                            }
                                            if (Convert.ToInt32(cmbKeywordRegion.SelectedValue) == 86)
                                            {
                                                if (!videonameList.Exists(x => x == url))
                                                {
                                                    videonameList.Add(url);
                                                    chartKeyword.Series.Add(url);
                                                }
                                                ChartHandler.CreateChartSrieas(chartKeyword, url,
                                                    Color.Blue,
                                                    "Rank", DbRow.Date.ToOADate(), DbRow.YTRank, 2, totalCounts, Competitor, true);
                                            }
                                        }


                                    }
                                    else if (Competitor == url)
                                    {
                                        if (currentVideo == element.VideoID && DbRow.KeywordID == element.ID
                                               && element.ParentID == keywordid)
                                        {
                                            if (Convert.ToInt32(cmbKeywordRegion.SelectedValue) == 87)
                                            {
                                                if (!videonameList.Exists(x => x == url))
                                                {
                                                    videonameList.Add(url);
                                                    chartKeyword.Series.Add(url);
                                                }
                                                ChartHandler.CreateChartSrieas(chartKeyword, url,
                                                    Color.Blue,
                                                    "Rank", DbRow.Date.ToOADate(), DbRow.GORank, 2, totalCounts, Competitor, true);
                                            }
                                            if (Convert.ToInt32(cmbKeywordRegion.SelectedValue) == 86)
                                            {
                                                if (!videonameList.Exists(x => x == url))
                                                {
                                                    videonameList.Add(url);
                                                    chartKeyword.Series.Add(url);
                                                }
                                                ChartHandler.CreateChartSrieas(chartKeyword, url,
                                                    Color.Blue,
                                                    "Rank", DbRow.Date.ToOADate(), DbRow.YTRank, 2, totalCounts, Competitor, true);
                                            }
                                        }

                                    }
                                }
                            }
                            // Per-region ranks are plotted only for the region whose ID equals the
                            // region combo's selected value. The same owner and parent rules apply
                            // as in the GORank and YTRank passes above.
                            foreach (var regionrank in DbRow.RegionRanks)
                            {

                                if (dtYourVideo != null && dtYourVideo.Rows.Count > 0)
                                {
                                    foreach (DataRow rowds in dtYourVideo.Rows)
                                    {

                                        int currentVideo = Convert.ToInt32(rowds["ID"]);
                                        string url = rowds["Display"].ToString();
                                        if (url != "All" && url != "No video found")
                                            url = url.Substring(0, url.LastIndexOf('(') - 1);

                                        if (currentVideo == videoid && DbRow.KeywordID == element.ID
                                              && element.ParentID == 0 && Convert.ToInt32(cmbKeywordRegion.SelectedValue) == regionrank.RegionID)
                                        {
                                            if (!videonameList.Exists(x => x == url + " (You)"))
                                            {
                                                videonameList.Add(url + " (You)");
                                                chartKeyword.Series.Add(url + " (You)");
                                            }
                                            ChartHandler.CreateChartSrieas(chartKeyword, url + " (You)",
                                                Color.FromArgb(255, 29, 35),
                                                "Rank", DbRow.Date.ToOADate(), regionrank.Rank, 2, totalCounts, Competitor, true);


                                        }
                                    }
                                }

                                // Competitor region ranks follow the same "All" or single-name
                                // filter as the competitor pass above.
                                if (dtCVideo != null && dtCVideo.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dtCVideo.Rows)
                                    {
                                        int currentVideo = Convert.ToInt32(dr["ID"]);
                                        string url = dr["Display"].ToString();
                                        if (url != "All")
                                            url = url.Substring(0, url.LastIndexOf('(') - 1);
                                        if (Competitor == "All")
                                        {
                                            if (currentVideo == element.VideoID && DbRow.KeywordID == element.ID
                                                && element.ParentID == keywordid && Convert.ToInt32(cmbKeywordRegion.SelectedValue) == regionrank.RegionID)
                                            {
                                                if (!videonameList.Exists(x => x == url))
                                                {
                                                    videonameList.Add(url);
                                                    chartKeyword.Series.Add(url);
                                                }
                                                ChartHandler.CreateChartSrieas(chartKeyword, url,
                                                    Color.Blue,
                                                    "Rank", DbRow.Date.ToOADate(), regionrank.Rank, 2, totalCounts, Competitor, false);
                                            }


                                        }
                                        else if (Competitor == url)
                                        {
                                            if (currentVideo == element.VideoID && DbRow.KeywordID == element.ID
                                                   && element.ParentID == keywordid && Convert.ToInt32(cmbKeywordRegion.SelectedValue) == regionrank.RegionID)
                                            {
                                                if (!videonameList.Exists(x => x == url))
                                                {
                                                    videonameList.Add(url);
                                                    chartKeyword.Series.Add(url);
                                                }
                                                ChartHandler.CreateChartSrieas(chartKeyword, url,
                                                    Color.Blue,
                                                    "Rank", DbRow.Date.ToOADate(), regionrank.Rank, 2, totalCounts, Competitor, false);
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no data, a series named "Data not Found" is added with one point at X 0
                    // and Y 10, using totalCounts 1.
                    Series chartSeries = new Series()
                    {
                        Name = "Data not Found"
                    };
                    chartKeyword.Series.Add(chartSeries);
                    ChartHandler.CreateChartSrieas(chartKeyword, chartSeries.Name, Color.FromArgb(239, 63, 32), "Rank", 0, 10, 5,
                        1, chartSeries.Name, false);

                }

            }
            else
            {
                // View charts restore normal axis direction, so a chart area left reversed by rank
                // mode shows larger values higher.
                chartKeyword.ChartAreas[0].AxisY.IsReversed = false;
                chartKeyword.ChartAreas[0].AxisX.IsReversed = false;
                // A one-day period is widened to two days before the view history is loaded.
                if (days == 1)
                    days++;

                // Rows are sorted by Date so points are appended to each series in time order.
                // totalCounts is the number of rows and goes to each point call.
                var chartdata = VideoManager.GetVideosChart(videoid, days, true).OrderBy(x => x.Date).ToList();
                totalCounts = chartdata.Count;
                if (videoid > 0 && totalCounts > 0)
                {

                    foreach (var vidrank in chartdata)
                    {
                        // Each row's video is looked up again. The row is drawn as your series
                        // only when it is the selected video, top-level and owned, with
                        // ChangeViews as the Y value.
                        var video = VideoManager.GetVideo(vidrank.VideoID);
                        if (vidrank.VideoID == videoid && video.ID == vidrank.VideoID && video.ParentID == 0 && video.owner == VideoManager.Owner.Yours)
                        {
                            if (!videonameList.Exists(x => x == video.Title + " (You)"))
                            {
                                videonameList.Add(video.Title + " (You)");
                                chartKeyword.Series.Add(video.Title + " (You)");
                            }
                            ChartHandler.CreateChartSrieas(chartKeyword, video.Title + " (You)",
                                Color.FromArgb(255, 29, 35),
                                "Views", vidrank.Date.ToOADate(), vidrank.ChangeViews, 2, totalCounts, Competitor, true);
                        }
                        // Owned videos whose ParentID is the selected video become blue competitor
                        // series named by the row's Title. A specific Competitor name is compared
                        // with that Title.
                        if (vidrank.VideoID == video.ID && video.ParentID == videoid && video.owner == VideoManager.Owner.Yours)
                        {
                            if (Competitor == "All")
                            {
                                if (!videonameList.Exists(x => x == vidrank.Title))
                                {
                                    videonameList.Add(vidrank.Title);
                                    chartKeyword.Series.Add(vidrank.Title);
                                }
                                ChartHandler.CreateChartSrieas(chartKeyword, vidrank.Title,
                                    Color.Blue,
                                    "Views", vidrank.Date.ToOADate(), vidrank.ChangeViews, 2, totalCounts, Competitor, false);
                            }
                            else if (Competitor == vidrank.Title)
                            {
                                if (!videonameList.Exists(x => x == vidrank.Title))
                                {
                                    videonameList.Add(vidrank.Title);
                                    chartKeyword.Series.Add(vidrank.Title);
                                }
                                ChartHandler.CreateChartSrieas(chartKeyword, vidrank.Title,
                                Color.Blue,
                                "Views", vidrank.Date.ToOADate(), vidrank.ChangeViews, 2, totalCounts, Competitor, false);
                            }




                        }

                    }




                }
                else
                {
                    // Same placeholder as in rank mode, except the series name is passed where
                    // rank mode passes "Rank".
                    Series chartSeries = new Series()
                    {
                        Name = "Data not Found"
                    };
                    chartKeyword.Series.Add(chartSeries);
                    ChartHandler.CreateChartSrieas(chartKeyword, chartSeries.Name, Color.FromArgb(239, 63, 32),
                        chartSeries.Name, 0, 10, 5, 1, chartSeries.Name, false);
                }


            }
        }

        /// <summary>
        /// Gathers chart inputs from the form and draws the chart for the visible tab. The inputs
        /// are the competitor combo text without its trailing " (...)" part, the keyword ID from
        /// cmbKeywordtext, and a day count from that tab's period combo. The tbkeywordview tab
        /// draws chartKeywordView in Views mode; any other tab draws chartKeywordRank in Rank mode.
        /// </summary>
        private void setKeywordChart(int videoID)
        {


            // Empty text, "All" and "No Video found" pass through unchanged. Any other text must
            // contain '(' after its first character, or Substring throws.
            string competitorurltext = cmbKeywordComVideoURL.Text.ToString();
            if (competitorurltext != "" && competitorurltext != "All" && competitorurltext != "No Video found")
                competitorurltext = competitorurltext.Substring(0,
                    competitorurltext.LastIndexOf('(') - 1);
            // Convert.ToInt32 turns a null SelectedValue into 0, and in rank mode a zero keyword
            // ID leads to the placeholder series.
            int keywordid = Convert.ToInt32(cmbKeywordtext.SelectedValue);
            if (TabKeywordChart.SelectedTab == TabKeywordChart.TabPages["tbkeywordview"])
            {
                LoadCompetitorKeywordChartData(chartKeywordView, keywordid, videoID,
                     KeywordManager.KeywordType.Views, competitorurltext, AppGlobals.SetToDaysForChannel(cmbKeywordView.Text.ToString()));
            }
            else
            {
                LoadCompetitorKeywordChartData(chartKeywordRank, keywordid, videoID,
                     KeywordManager.KeywordType.Rank, competitorurltext, AppGlobals.SetToDaysForChannel(cmbKeywordRank.Text.ToString()));
            }
        }
        #endregion

    }
}
