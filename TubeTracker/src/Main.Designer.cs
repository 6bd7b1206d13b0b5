using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using RestSharp;
using Seldatix;
using TubeTracker.Forms;

namespace TubeTracker
{
    public partial class Main
    {
        private void BindChannelTab()
        {
            TABChannelChart.BringToFront();
            List<ChannelManager.Channel> channelCollection = ChannelManager.GetAllChannelCollection;
            BindChannelCompetitorGrid();

            cmbCompatitorChannelURL.DataSource = null;
            cmbChannelURL.DataSource = null;
            cmbCompatitorChannelURL.Items.Clear();
            cmbChannelURL.Items.Clear();

            var dt = new DataTable();
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("Display", typeof(string));

            dt.Rows.Add(AppGlobals.Account.Channel.ID, AppGlobals.Account.Channel.Title);
            cmbChannelURL.DataSource = dt;
            cmbChannelURL.ValueMember = "ID";
            cmbChannelURL.DisplayMember = "Display";

            cmbChannelURL.SelectedIndex = 0;

            if (channelCollection != null && channelCollection.Any())
                if (channelCollection.Any(x => x.Owner == ChannelManager.Owner.Competitor))
                {
                    var dt2 = new DataTable();
                    dt2.Columns.Add("ID", typeof(int));
                    dt2.Columns.Add("Display", typeof(string));
                    dt2.Rows.Add(0, "All");
                    foreach (var channel in channelCollection)
                    {
                        if (channel.Owner == ChannelManager.Owner.Competitor)
                        {
                            dt2.Rows.Add(channel.ID, channel.Title);
                        }
                    }

                    cmbCompatitorChannelURL.DataSource = dt2;
                    cmbCompatitorChannelURL.ValueMember = "ID";
                    cmbCompatitorChannelURL.DisplayMember = "Display";
                }
                else
                    cmbCompatitorChannelURL.Items.Add("No Channel Found");
            else
                cmbCompatitorChannelURL.Items.Add("No Channel Found");

            if (cmbCompatitorChannelURL.Items.Count <= _lastChannelComboindex)
            {
                _lastChannelComboindex = cmbCompatitorChannelURL.Items.Count - 1;
            }

            cmbCompatitorChannelURL.SelectedIndex = _lastChannelComboindex;
            BindChannelPanels();
            if (TABChannelChart.SelectedTab == TABChannelChart.TabPages["tbchannelviews"])
            {
                BindChannelChartData(chartChannelView, ChannelManager.ChannelType.Views,
                    cmbCompatitorChannelURL.Text.ToString().Trim(),
                    AppGlobals.SetToDaysForChannel(cmbChannelView.Text.ToString()));
            }
        }

        private void BindChannelCompetitorGrid()
        {
            ComChannelGrid.AutoGenerateColumns = false;
            ComChannelGrid.Rows.Clear();
            ComChannelGrid.Refresh();
            ComChannelGrid.AllowUserToAddRows = true;
            List<ChannelManager.Channel> channelCollection = ChannelManager.GetAllChannelCollection;
            if (channelCollection != null && channelCollection.Count > 0)
            {
                int i = 0;
                foreach (var _data in channelCollection)
                {
                    DataGridViewRow row = (DataGridViewRow) ComChannelGrid.Rows[i].Clone();
                    if (_data.Owner == ChannelManager.Owner.MyChannel)
                    {
                        row.Cells[0].Value = _data.ID;
                        row.Cells[1].Value = _data.URL;
                        row.Cells[1].ToolTipText = @"Channel URL: https://www.youtube.com/channel/" + _data.URL;
                        row.Cells[1].Tag = _data.URL;
                        row.Cells[1].Style.Padding = new Padding(10, 0, 0, 0);
                        row.Cells[3].Value = _data.Title;
                        row.Cells[3].Tag = _data.Title;
                        row.Cells[3].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        row.Cells[3].ToolTipText = @"Channel Name: " + _data.Title;

                        row.Cells[4].Value = _data.TotalVideo.ToString("#,##0");
                        row.Cells[4].Tag = _data.TotalVideo;
                        row.Cells[4].ToolTipText = @"Total Videos : " + _data.TotalVideo.ToString("#,##0");

                        AppGlobals.GetStyles(_data.ChangeVideosDiff);
                        row.Cells[5].Value = _data.ChangeVideos.ToString("#,##0");
                        row.Cells[5].Tag = _data.ChangeVideos;
                        row.Cells[5].ToolTipText = @"Daily Videos : " + _data.ChangeVideos.ToString("#,##0");

                        AppGlobals.GetStyles(_data.ChangeVideosDiff);
                        row.Cells[6].Value = _data.Views.ToString("#,##0");
                        row.Cells[6].Tag = _data.Views;
                        row.Cells[6].ToolTipText = @"Views : " + _data.Views.ToString("#,##0");

                        AppGlobals.GetStyles(_data.ChangeViewsDiff);
                        row.Cells[7].Value = _data.ChangeViews.ToString("#,##0");
                        row.Cells[7].Tag = _data.ChangeViews;
                        row.Cells[7].ToolTipText = @"Daily Views : " + _data.ChangeViews.ToString("#,##0");

                        AppGlobals.GetStyles(_data.ChangeViewsDiff);
                        row.Cells[8].Value = _data.Subscriber.ToString("#,##0");
                        row.Cells[8].Tag = _data.Subscriber;
                        row.Cells[8].ToolTipText = @"Total Subscriber : " + _data.Subscriber.ToString("#,##0");

                        AppGlobals.GetStyles(_data.ChangeSubscriberDiff);
                        row.Cells[9].Value = _data.ChangeSubscriber.ToString("#,##0");
                        row.Cells[9].Tag = _data.ChangeSubscriber;
                        row.Cells[9].ToolTipText = @"Daily Subscribers : " + _data.ChangeSubscriber.ToString("#,##0");

                        AppGlobals.GetStyles(_data.ChangeSubscriberDiff);
                    }
                    else
                    {
                        row.Cells[0].Value = _data.ID;
                        row.Cells[2].Value = _data.URL;
                        row.Cells[2].ToolTipText = @"Channel URL: https://www.youtube.com/channel/" + _data.URL;
                        row.Cells[2].Tag = _data.URL;
                        row.Cells[3].Value = _data.Title;
                        row.Cells[3].Tag = _data.Title;
                        row.Cells[3].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        row.Cells[3].ToolTipText = @"Channel Name: " + _data.Title;

                        row.Cells[4].Value = _data.TotalVideo.ToString("#,##0");
                        row.Cells[4].Tag = _data.TotalVideo;
                        row.Cells[4].ToolTipText = @"Videos : " + _data.TotalVideo.ToString("#,##0");
                        var vStyle = AppGlobals.GetStyles(_data.ChangeVideosDiff);
                        row.Cells[5].Style.Font = vStyle.font;
                        row.Cells[5].Style.ForeColor = vStyle.color;
                        row.Cells[5].Value = _data.ChangeVideos.ToString("#,##0");
                        row.Cells[5].ToolTipText = @"Latest Videos : " + _data.ChangeVideos.ToString("#,##0");
                        row.Cells[5].Tag = _data.ChangeVideos;

                        row.Cells[6].Value = _data.Views.ToString("#,##0");
                        row.Cells[6].Tag = _data.Views;
                        row.Cells[6].ToolTipText = @"Views : " + _data.Views.ToString("#,##0");
                        row.Cells[7].Value = _data.ChangeViews.ToString("#,##0");
                        row.Cells[7].Tag = _data.ChangeViews;
                        vStyle = AppGlobals.GetStyles(_data.ChangeViewsDiff);
                        row.Cells[7].Style.Font = vStyle.font;
                        row.Cells[7].Style.ForeColor = vStyle.color;
                        row.Cells[7].ToolTipText = @"Today's Views : " + _data.ChangeViews.ToString("#,##0");
                        row.Cells[8].Value = _data.Subscriber.ToString("#,##0");
                        row.Cells[8].Tag = _data.Subscriber;
                        row.Cells[8].ToolTipText = @"Subscribers : " + _data.Subscriber.ToString("#,##0");
                        vStyle = AppGlobals.GetStyles(_data.ChangeSubscriberDiff);
                        row.Cells[9].Style.Font = vStyle.font;
                        row.Cells[9].Style.ForeColor = vStyle.color;
                        row.Cells[9].Value = _data.ChangeSubscriber.ToString("#,##0");
                        row.Cells[9].Tag = _data.ChangeSubscriber;
                        row.Cells[9].ToolTipText = @"Today's Subscribers : " + _data.ChangeSubscriber.ToString("#,##0");
                    }

                    ComChannelGrid.Rows.Add(row);
                    i++;
                }
            }
            else
            {
                for (int i = 0; i < 1; i++)
                {
                    DataGridViewRow row = (DataGridViewRow) ComChannelGrid.Rows[i].Clone();
                    for (int j = 0; j < ComChannelGrid.ColumnCount; j++)
                        row.Cells[j].Value = "No Channels Found";
                    ComChannelGrid.Rows.Add(row);
                }
            }

            ComChannelGrid.AllowUserToAddRows = false;
            ComChannelGrid.Columns[3].Width = 200;
            ComChannelGrid.ClearSelection();
            if (ComChannelGrid.Rows.Count > _lastChannelindex)
            {
                ComChannelGrid.Rows[_lastChannelindex].Selected = true;
            }
            else
            {
                _lastChannelindex = ComChannelGrid.Rows.Count - 1;
                ComChannelGrid.Rows[_lastChannelindex].Selected = true;
            }
        }

        private void BindChannelChartData(Chart chartChannelView, ChannelManager.ChannelType channeltype,
            string Channel, int days)
        {
            panel4.Controls.Add(cmbVideoView);
            var lstuniqueid = new List<string>();
            if (days == 1)
            {
                days = days + 1;
            }

            List<ChannelManager.Chart> keywordrank = ChannelManager.GetChannelsChart(days);
            var dscount = keywordrank.Count;

            chartChannelView.Series.Clear();
            if (dscount > 0)
            {
                for (int ab = 0; ab < keywordrank.Count; ab++)
                {
                    List<ChannelManager.Rank> _data = keywordrank[ab].Rank.OrderBy(x => x.Date).ToList();
                    if (_data != null && _data.Count > 0)
                    {
                        dscount = _data.Count;
                        if (!lstuniqueid.Exists(x => x == keywordrank[ab].Title))
                        {
                            if (keywordrank[ab].Owner == ChannelManager.Owner.MyChannel)
                            {
                                chartChannelView.Series.Add(keywordrank[ab].Title + " (You)");
                            }
                            else if (keywordrank[ab].Title == Channel)
                            {
                                chartChannelView.Series.Add(keywordrank[ab].Title);
                                lstuniqueid.Add(keywordrank[ab].Title);
                            }
                            else if (Channel == "All")
                            {
                                chartChannelView.Series.Add(keywordrank[ab].Title);
                                lstuniqueid.Add(keywordrank[ab].Title);
                            }
                        }

                        for (int i = 0; i < _data.Count; i++)
                        {
                            if (keywordrank[ab].Owner == ChannelManager.Owner.MyChannel)
                            {
                                if (channeltype == ChannelManager.ChannelType.Views)
                                {
                                    ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[ab].Title + " (You)",
                                        System.Drawing.Color.FromArgb(255, 29, 35), "Views", _data[i].Date.ToOADate(),
                                        _data[i].ChangeViews,
                                        2, dscount, Channel, true);
                                }
                                else if (channeltype == ChannelManager.ChannelType.Subscribers)
                                {
                                    ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[ab].Title + " (You)",
                                        System.Drawing.Color.FromArgb(255, 29, 35), "Subscribers",
                                        _data[i].Date.ToOADate(), _data[i].ChangeSubscriber,
                                        2, dscount, Channel, true);
                                }
                            }
                            else if (Channel == "All")
                            {
                                if (channeltype == ChannelManager.ChannelType.Views)
                                {
                                    ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[ab].Title,
                                        System.Drawing.Color.FromArgb(25, 123, 206), "Views",
                                        _data[i].Date.ToOADate(), _data[i].ChangeViews,
                                        1, dscount,
                                        Channel, false);
                                }
                                else if (channeltype == ChannelManager.ChannelType.Subscribers)
                                {
                                    ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[ab].Title,
                                        System.Drawing.Color.FromArgb(25, 123, 206), "Subscribers",
                                        _data[i].Date.ToOADate(), _data[i].ChangeSubscriber,
                                        1, dscount,
                                        Channel, false);
                                }
                            }
                            else
                            {
                                if (keywordrank[ab].Title == Channel)
                                {
                                    if (channeltype == ChannelManager.ChannelType.Views)
                                    {
                                        ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[ab].Title,
                                            System.Drawing.Color.FromArgb(25, 123, 206), "Views",
                                            _data[i].Date.ToOADate(), _data[i].ChangeViews,
                                            1, dscount,
                                            Channel, false);
                                    }
                                    else if (channeltype == ChannelManager.ChannelType.Subscribers)
                                    {
                                        ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[ab].Title,
                                            System.Drawing.Color.FromArgb(25, 123, 206), "Subscribers",
                                            _data[i].Date.ToOADate(), _data[i].ChangeSubscriber,
                                            1, dscount,
                                            Channel, false);
                                    }
                                }
                            }
                        }
                    }
                    // A channel without data for the period is skipped; the not-found series
                    // shows only when no channel had any.
                    else if (ab == keywordrank.Count - 1 && chartChannelView.Series.Count == 0)
                    {
                        var series = new Series {Name = @"Data not Found"};
                        chartChannelView.Series.Add(series);
                        ChartHandler.CreateChartSrieas(chartChannelView, series.Name,
                            System.Drawing.Color.FromArgb(239, 63, 32), series.Name,
                            0, 10, 5, 1, series.Name, false);
                        return;
                    }
                }
            }
            else
            {
                var series = new Series {Name = @"Data not Found"};
                chartChannelView.Series.Add(series);
                ChartHandler.CreateChartSrieas(chartChannelView, series.Name, System.Drawing.Color.FromArgb(239, 63, 32),
                    series.Name,
                    0, 10, 5, 1, series.Name, false);
            }
        }

        private void TABChannelChart_SelectedIndexChanged(object sender, EventArgs e)
        {
            setChannelChart();
            BindChannelPanels();
        }

        private void cmbCompatitorChannelURL_SelectionChangeCommitted(object sender, EventArgs e)
        {
            _lastChannelComboindex = cmbCompatitorChannelURL.SelectedIndex;
            setChannelChart();
        }

        private void cmbChannelView_SelectionChangeCommitted(object sender, EventArgs e)
        {
            setChannelChart();
        }

        private void cmbChannelSubscriber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            setChannelChart();
        }

        private void btnDeleteChannel_Click(object sender, EventArgs e)
        {
            var CompetitorId = 0;
            if (cmbCompatitorChannelURL.Items.Count > 0)
            {
                CompetitorId = Convert.ToInt32(cmbCompatitorChannelURL.SelectedValue);
            }

            if (CompetitorId == 0)
            {
                MessageBox.Show("Channel not found.", "Please select one channel from list", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            if (MessageBox.Show("Do you really want to Delete this channel ?", "Delete", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ChannelManager.DeleteChannel(CompetitorId);
                RefreshData();
            }
        }

        private void setChannelChart()
        {
            if (TABChannelChart.SelectedTab == TABChannelChart.TabPages["tbchannelviews"])
            {
                BindChannelChartData(chartChannelView, ChannelManager.ChannelType.Views,
                    cmbCompatitorChannelURL.Text.ToString().Trim(),
                    AppGlobals.SetToDaysForChannel(cmbChannelView.Text.ToString()));
                BindKeywordDataPanel(panelchannelView, ComChannelGrid);
            }
            else if (TABChannelChart.SelectedTab == TABChannelChart.TabPages["tbchannelsubscriber"])
            {
                BindChannelChartData(chartChannelSubscriber, ChannelManager.ChannelType.Subscribers,
                    cmbCompatitorChannelURL.Text.ToString().Trim(),
                    AppGlobals.SetToDaysForChannel(cmbChannelSubscriber.Text.ToString()));
                BindKeywordDataPanel(panelchannelSubscriber, ComChannelGrid);
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (toolStripMenuItem1.Checked)
            {
                LeftPanel.Visible = true;
            }
            else
            {
                LeftPanel.Visible = false;
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PanelCompetitor.Visible)
            {
                if (CompatitorTab.SelectedTab == CompatitorTab.TabPages["tbchannel"])
                {
                    BindChannelTab();
                }
                else if (CompatitorTab.SelectedTab == CompatitorTab.TabPages["tbvideo"])
                {
                    BindVideoCompetitorTAB();
                }
                else
                {
                    BindKeywordCompetitorTab();
                }
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you really want to exit TubeTracker ?", "TubeTracker", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Close();
                Application.Exit();
            }
        }

        private void btnSuggestedCompetitor_Click(object sender, EventArgs e)
        {
            AppGlobals.SuggestCompetitor = new SuggestCompetitor();
            if (AppGlobals.SuggestCompetitor.ShowDialog(this) == DialogResult.OK)
            {
                RefreshData();
            }
        }

        private void btnSuggestKeyword_Click(object sender, EventArgs e)
        {
            AppGlobals.SuggestKeyword = new SuggestKeyword();
            AppGlobals.SuggestKeyword.ShowDialog(this);
        }

        private void btnAddKeyword_Click(object sender, EventArgs e)
        {
            AppGlobals.AddKeyword = new AddKeyword();
            AppGlobals.AddKeyword.ShowDialog(this);
        }

        private void btnAddCompetitor_Click(object sender, EventArgs e)
        {
            var frm = new AddCompetitorChannel();
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                RefreshData();
            }
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveUserSetting();
        }

        private void windowToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void OpenKeywordGridBrowser_Click(object sender, EventArgs e)
        {
            if (KeywordGrid.Rows[0].Cells[1].Value != null)
            {
                if (KeywordGrid.Rows[0].Cells[1].Value?.ToString() == "No Keywords found")
                {
                    MessageBox.Show("You have not added any keywords in this project.", "No Keywords Found",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            if (KeywordGrid.SelectedRows.Count == 1)
            {
                System.Diagnostics.Process.Start("https://www.youtube.com/watch?v=" +
                                                 KeywordGrid.SelectedRows[0].Cells[2].Value.ToString());
            }
        }

        private void OpenComkeywordGridBrowser_Click(object sender, EventArgs e)
        {
            if (ComkeywordGrid.Rows[0].Cells[1].Value != null)
            {
                if (ComkeywordGrid.Rows[0].Cells[1].Value?.ToString() == "No Keywords found")
                {
                    MessageBox.Show("You have not added any keywords in this project.", "No Keywords Found",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            if (ComkeywordGrid.SelectedRows.Count == 1)
            {
                if (ComkeywordGrid.SelectedRows[0].Cells[2].Value?.ToString() != "No Keywords found")
                {
                    if (!string.IsNullOrEmpty(ComkeywordGrid.SelectedRows[0].Cells[2].Value?.ToString()))
                    {
                        System.Diagnostics.Process.Start("https://www.youtube.com/watch?v=" +
                                                         ComkeywordGrid.SelectedRows[0].Cells[2].Value.ToString());
                    }
                    else
                    {
                        System.Diagnostics.Process.Start("https://www.youtube.com/watch?v=" +
                                                         ComkeywordGrid.SelectedRows[0].Cells[3].Value.ToString());
                    }
                }
            }
        }

        private void OpenComKeywordDetials_Click(object sender, EventArgs e)
        {
            if (ComkeywordGrid.Rows[0].Cells[1].Value != null)
            {
                if (ComkeywordGrid.Rows[0].Cells[1].Value?.ToString() == "No Keywords found")
                {
                    MessageBox.Show("You have not added any keywords in this project.", "No Keywords Found",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            if (ComkeywordGrid.SelectedRows.Count == 1)
            {
                if (!string.IsNullOrEmpty(ComkeywordGrid.SelectedRows[0].Cells[0].Value?.ToString()))
                {
                    var frm = new ViewKeywordDetails(Convert.ToInt32(ComkeywordGrid.SelectedRows[0].Cells[0].Value));
                    frm.Show();
                }
            }
        }

        private void OpenComVideoGridBrowser_Click(object sender, EventArgs e)
        {
            if (CheckIsNovideoTab())
            {
                return;
            }

            if (ComVideoGrid.SelectedRows.Count == 1)
            {
                if (!string.IsNullOrEmpty(ComVideoGrid.SelectedRows[0].Cells[1].Value?.ToString()))
                {
                    System.Diagnostics.Process.Start("https://www.youtube.com/watch?v=" +
                                                     ComVideoGrid.SelectedRows[0].Cells[1].Value?.ToString());
                }
                else
                {
                    System.Diagnostics.Process.Start("https://www.youtube.com/watch?v=" +
                                                     ComVideoGrid.SelectedRows[0].Cells[2].Value?.ToString());
                }
            }
        }

        private void ViewVideoDetails_Click(object sender, EventArgs e)
        {
            if (CheckIsNovideoTab())
            {
                return;
            }

            if (ComVideoGrid.SelectedRows.Count == 1)
            {
                if (!string.IsNullOrEmpty(ComVideoGrid.SelectedRows[0].Cells[0].Value?.ToString()))
                {
                    var frm
                        = new ViewVideoData(Convert.ToInt32(ComVideoGrid.SelectedRows[0].Cells[0].Value));
                    frm.Show();
                }
            }
        }

        private void OpenComChannelGridBrowser_Click(object sender, EventArgs e)
        {
            if (ComChannelGrid.SelectedRows.Count == 1)
            {
                if (ComChannelGrid.SelectedRows[0].Cells[1].Value?.ToString() != "No Channels Found")
                {
                    if (!string.IsNullOrEmpty(ComChannelGrid.SelectedRows[0].Cells[1].Value?.ToString()))
                    {
                        if (ComChannelGrid.SelectedRows[0].Cells[1].Value.ToString().StartsWith("UC"))
                        {
                            System.Diagnostics.Process.Start("https://www.youtube.com/channel/" +
                                                             ComChannelGrid.SelectedRows[0].Cells[1].Value?.ToString());
                        }
                        else
                        {
                            System.Diagnostics.Process.Start("https://www.youtube.com/user/" +
                                                             ComChannelGrid.SelectedRows[0].Cells[1].Value?.ToString());
                        }
                    }
                    else
                    {
                        if (ComChannelGrid.SelectedRows[0].Cells[2].Value.ToString().StartsWith("UC"))
                        {
                            System.Diagnostics.Process.Start("https://www.youtube.com/channel/" +
                                                             ComChannelGrid.SelectedRows[0].Cells[2].Value?.ToString());
                        }
                        else
                        {
                            System.Diagnostics.Process.Start("https://www.youtube.com/user/" +
                                                             ComChannelGrid.SelectedRows[0].Cells[2].Value?.ToString());
                        }
                    }
                }
            }
        }

        private void ViewChannelDetails(object sender, EventArgs e)
        {
            if (ComChannelGrid.SelectedRows.Count == 1)
            {
                if (ComChannelGrid.SelectedRows[0].Cells[1].Value?.ToString() != "No Channels Found")
                {
                    if (!string.IsNullOrEmpty(ComChannelGrid.SelectedRows[0].Cells[0].Value?.ToString()))
                    {
                        var frm
                            = new ViewChannelDetails(Convert.ToInt32(ComChannelGrid.SelectedRows[0].Cells[0].Value));
                        frm.Show();
                    }
                }
            }
        }

        private void btnSuggestKeywordWithoutWindow_Click(object sender, EventArgs e)
        {
            if (KeywordGrid.Rows[0].Cells[1].Value != null)
            {
                if (KeywordGrid.Rows[0].Cells[1].Value?.ToString() == "No Keywords found")
                {
                    MessageBox.Show("You have not added any keywords in this project.", "No Keywords Found",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            if (KeywordGrid.SelectedRows.Count == 1)
            {
                AppGlobals.LoadingWindow =
                    new LoadingWindow(LoadingWindow.LoadingType.SuggestedKeywordWithoutWindow,
                        KeywordGrid.SelectedRows[0].Cells[1].Value.ToString());
                AppGlobals.LoadingWindow.lblstatus.Text = "Searching for related keywords, please wait...";
                AppGlobals.LoadingWindow.ShowDialog(AppGlobals.Main);
            }
        }

        private void btnCheckRanking_Click(object sender, EventArgs e)
        {
            toolStripStatusLabel2.Text = "";
            toolStripStatusLabel3.Text = "Status : Check Keywords ranking";
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            toolStripStatusLabel1.Text = "Check Keywords ranking";
            RefreshDataFromYoutube(Task.Runer.Keyword);
            RefreshDataFromYoutube(Task.Runer.KeywodUpdateWitRegions);
        }

        private void Clipboard_Click(object sender, System.EventArgs e)
        {
            if (KeywordGrid.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    Clipboard.SetDataObject(
                        KeywordGrid.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException)
                {
                    MessageBox.Show("The clipboard could not be accessed. Please try again.");
                }
            }
        }
    }
}

namespace TubeTracker
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel LeftPanel;
        private System.Windows.Forms.Panel PanelCompetitor;
        private System.Windows.Forms.TabControl CompatitorTab;
        private System.Windows.Forms.TabControl TabKeywordChart;
        private System.Windows.Forms.TabControl TabChartVideo;
        private System.Windows.Forms.TabControl TABChannelChart;
        private System.Windows.Forms.DataGridView KeywordGrid;
        private System.Windows.Forms.DataGridView ComkeywordGrid;
        private System.Windows.Forms.DataGridView ComVideoGrid;
        private System.Windows.Forms.DataGridView ComChannelGrid;
        private System.Windows.Forms.ComboBox cmbKeywordtext;
        private System.Windows.Forms.ComboBox cmbKeywordVideo;
        private System.Windows.Forms.ComboBox cmbKeywordComVideoURL;
        private System.Windows.Forms.ComboBox cmbKeywordRegion;
        private System.Windows.Forms.ComboBox cmbKeywordRank;
        private System.Windows.Forms.ComboBox cmbKeywordView;
        private System.Windows.Forms.ComboBox cmbvideoList;
        private System.Windows.Forms.ComboBox cmbCompetitorVideoList;
        private System.Windows.Forms.ComboBox cmbVideoView;
        private System.Windows.Forms.ComboBox cmbVideoLike;
        private System.Windows.Forms.ComboBox cmbVideoComment;
        private System.Windows.Forms.ComboBox cmbChannelURL;
        private System.Windows.Forms.ComboBox cmbCompatitorChannelURL;
        private System.Windows.Forms.ComboBox cmbChannelView;
        private System.Windows.Forms.ComboBox cmbChannelSubscriber;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartKeywordRank;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartKeywordView;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartVideoView;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartVideoLike;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartvideoComment;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartChannelView;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartChannelSubscriber;
        private System.Windows.Forms.Panel panelrank;
        private System.Windows.Forms.Panel panelview;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel pannelvideoview;
        private System.Windows.Forms.Panel panelvideolike;
        private System.Windows.Forms.Panel panelvideocomments;
        private System.Windows.Forms.Panel panelchannelView;
        private System.Windows.Forms.Panel panelchannelSubscriber;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout: menus and status strip, the left panel with your keywords, and the keyword,
        /// video and channel tabs, each with its combos, buttons, grid and chart tabs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem("Left Panel");
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.LeftPanel = new System.Windows.Forms.Panel();
            this.PanelCompetitor = new System.Windows.Forms.Panel();
            this.CompatitorTab = new System.Windows.Forms.TabControl();
            this.TabKeywordChart = new System.Windows.Forms.TabControl();
            this.TabChartVideo = new System.Windows.Forms.TabControl();
            this.TABChannelChart = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Renderer = new MyRenderer();
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(39, 33, 61);
            this.menuStrip1.ForeColor = System.Drawing.Color.White;
            var fileMenu = new System.Windows.Forms.ToolStripMenuItem("File");
            fileMenu.DropDownItems.Add("Close Project", null, this.closeProjectToolStripMenuItem_Click);
            fileMenu.DropDownItems.Add("Exit", null, this.btnExit_Click);
            var viewMenu = new System.Windows.Forms.ToolStripMenuItem("View");
            this.toolStripMenuItem1.CheckOnClick = true;
            this.toolStripMenuItem1.Checked = true;
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            viewMenu.DropDownItems.Add(this.toolStripMenuItem1);
            var windowMenu = new System.Windows.Forms.ToolStripMenuItem("Window", null, this.windowToolStripMenuItem_Click);
            var helpMenu = new System.Windows.Forms.ToolStripMenuItem("Help", null, this.btnHelp_Click);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { fileMenu, viewMenu, windowMenu, helpMenu });
            // 
            // statusStrip1
            // 
            this.toolStripStatusLabel1.Text = "Ready";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(200, 16);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel1, this.toolStripProgressBar1, this.toolStripStatusLabel2, this.toolStripStatusLabel3 });
            // 
            // timer1: starts the passes of Task asked for
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // LeftPanel: your keywords
            // 
            this.KeywordGrid = NewGrid("KeywordGrid", "ID", "Keyword", "Video ID", "Title", "YouTube", "Google", "Views");
            this.KeywordGrid.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.KeywordGrid.ContextMenuStrip.Items.Add("Open in Browser", null, this.OpenKeywordGridBrowser_Click);
            this.KeywordGrid.ContextMenuStrip.Items.Add("Suggest Keywords", null, this.btnSuggestKeywordWithoutWindow_Click);
            this.KeywordGrid.ContextMenuStrip.Items.Add("Force Check Ranking", null, this.btnforceKeyword_Click);
            this.KeywordGrid.ContextMenuStrip.Items.Add("Copy to Clipboard", null, this.Clipboard_Click);
            this.KeywordGrid.ContextMenuStrip.Items.Add("Select All", null, this.SelectAllKeyword_Click);
            this.LeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftPanel.Width = 300;
            this.LeftPanel.Controls.Add(this.KeywordGrid);
            this.LeftPanel.Controls.Add(NewToolbar(
                NewButton("btnAddKeyword", "Add Keyword", this.btnAddKeyword_Click),
                NewButton("btnSuggestKeyword", "Suggest Keywords", this.btnSuggestKeyword_Click),
                NewButton("btnCheckRanking", "Check Ranking", this.btnCheckRanking_Click),
                NewButton("btnSuggestKeywordWithoutWindow", "Suggest for Selected", this.btnSuggestKeywordWithoutWindow_Click),
                NewButton("btnforceKeyword", "Force Check Selected", this.btnforceKeyword_Click)));
            // 
            // tbkeyword
            // 
            this.cmbKeywordtext = NewCombo("cmbKeywordtext", 180);
            this.cmbKeywordtext.SelectionChangeCommitted += new System.EventHandler(this.cmbKeywordtext_SelectionChangeCommitted);
            this.cmbKeywordVideo = NewCombo("cmbKeywordVideo", 220);
            this.cmbKeywordComVideoURL = NewCombo("cmbKeywordComVideoURL", 220);
            this.cmbKeywordComVideoURL.SelectionChangeCommitted += new System.EventHandler(this.cmCompVideoURL_SelectionChangeCommitted);
            this.cmbKeywordRegion = NewCombo("cmbKeywordRegion", 150);
            this.cmbKeywordRegion.SelectedIndexChanged += new System.EventHandler(this.cmbKeywordRegion_SelectedIndexChanged);
            this.cmbKeywordRegion.SelectionChangeCommitted += new System.EventHandler(this.cmbKeywordRegion_SelectionChangeCommitted);
            this.cmbKeywordRank = NewPeriodCombo("cmbKeywordRank");
            this.cmbKeywordRank.SelectedIndexChanged += new System.EventHandler(this.cmbKeywordRank_SelectedIndexChanged);
            this.cmbKeywordView = NewPeriodCombo("cmbKeywordView");
            this.cmbKeywordView.SelectionChangeCommitted += new System.EventHandler(this.cmbKeywordView_SelectionChangeCommitted);
            this.ComkeywordGrid = NewGrid("ComkeywordGrid", "ID", "Keyword", "Your Video", "Other Video", "Channel", "Title", "Total Views", "Today's Views", "YouTube", "Google");
            this.ComkeywordGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ComkeywordGrid_MouseClick);
            this.chartKeywordRank = NewChart("chartKeywordRank");
            this.chartKeywordView = NewChart("chartKeywordView");
            this.panelrank = NewDetailPanel("panelrank");
            this.panelview = NewDetailPanel("panelview");
            this.TabKeywordChart.TabPages.Add(NewChartPage("tbkeywordrank", "Rank", this.chartKeywordRank, this.panelrank, this.cmbKeywordRank));
            this.TabKeywordChart.TabPages.Add(NewChartPage("tbkeywordview", "Daily Views", this.chartKeywordView, this.panelview, this.cmbKeywordView));
            this.TabKeywordChart.SelectedIndexChanged += new System.EventHandler(this.TabKeywordChart_SelectedIndexChanged);
            this.CompatitorTab.TabPages.Add(NewTabPage("tbkeyword", "Keywords", this.TabKeywordChart, this.ComkeywordGrid,
                NewToolbar(NewLabel("Keyword"), this.cmbKeywordtext, NewLabel("Your video"), this.cmbKeywordVideo, NewLabel("Competitor"), this.cmbKeywordComVideoURL, NewLabel("Region"), this.cmbKeywordRegion),
                NewToolbar(NewButton("btnAddUserKeyword", "Add Keyword", this.btnAddUserKeyword_Click),
                    NewButton("btnAddUserVideo", "Add Your Video", this.btnAddUserVideo_Click),
                    NewButton("btnAddCompVideo", "Add Competitor Video", this.btnAddCompVideo_Click),
                    NewButton("brnAddRegion", "Add Region", this.brnAddRegion_Click),
                    NewButton("btnDeleteRegion", "Remove Region", this.btnDeleteRegion_Click),
                    NewButton("btnDeleteKeyword", "Remove Keyword", this.btnDeleteKeyword_Click),
                    NewButton("btnDeleteUserVideo", "Remove Your Video", this.btnDeleteUserVideo_Click),
                    NewButton("btnDeleteCompetitorVideo", "Remove Competitor Video", this.btnDeleteCompetitorVideo_Click),
                    NewButton("btnUpdateKeyword", "Update", this.btnUpdateKeyword_Click),
                    NewButton("btnforceComKeyword", "Force Check", this.btnforceComKeyword_Click),
                    NewButton("btnExportKeyword", "Export", this.btnExportKeyword_Click))));
            // 
            // tbvideo
            // 
            this.cmbvideoList = NewCombo("cmbvideoList", 260);
            this.cmbvideoList.SelectionChangeCommitted += new System.EventHandler(this.cmbvideoList_SelectionChangeCommitted);
            this.cmbCompetitorVideoList = NewCombo("cmbCompetitorVideoList", 260);
            this.cmbCompetitorVideoList.SelectionChangeCommitted += new System.EventHandler(this.cmbCompetitorVideoList_SelectionChangeCommitted);
            this.cmbVideoView = NewPeriodCombo("cmbVideoView");
            this.cmbVideoView.SelectionChangeCommitted += new System.EventHandler(this.cmbVideoView_SelectionChangeCommitted);
            this.cmbVideoLike = NewPeriodCombo("cmbVideoLike");
            this.cmbVideoLike.SelectionChangeCommitted += new System.EventHandler(this.cmbVideoLike_SelectionChangeCommitted);
            this.cmbVideoComment = NewPeriodCombo("cmbVideoComment");
            this.cmbVideoComment.SelectionChangeCommitted += new System.EventHandler(this.cmbVideoComment_SelectionChangeCommitted);
            this.ComVideoGrid = NewGrid("ComVideoGrid", "ID", "Your Video", "Competitor Video", "Channel", "Title", "Published", "Views", "Today's Views", "Likes", "Today's Likes", "Comments", "Today's Comments");
            this.ComVideoGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ComVideoGrid_MouseClick);
            this.chartVideoView = NewChart("chartVideoView");
            this.chartVideoLike = NewChart("chartVideoLike");
            this.chartvideoComment = NewChart("chartvideoComment");
            this.pannelvideoview = NewDetailPanel("pannelvideoview");
            this.panelvideolike = NewDetailPanel("panelvideolike");
            this.panelvideocomments = NewDetailPanel("panelvideocomments");
            var videoViewPage = NewChartPage("tbvideoview", "Daily Views", this.chartVideoView, this.pannelvideoview, this.cmbVideoView);
            this.panel4 = (System.Windows.Forms.Panel)this.cmbVideoView.Parent;
            this.TabChartVideo.TabPages.Add(videoViewPage);
            this.TabChartVideo.TabPages.Add(NewChartPage("tbvideolike", "Daily Likes", this.chartVideoLike, this.panelvideolike, this.cmbVideoLike));
            this.TabChartVideo.TabPages.Add(NewChartPage("tbvideocomment", "Daily Comments", this.chartvideoComment, this.panelvideocomments, this.cmbVideoComment));
            this.TabChartVideo.SelectedIndexChanged += new System.EventHandler(this.TabChartVideo_SelectedIndexChanged);
            this.CompatitorTab.TabPages.Add(NewTabPage("tbvideo", "Videos", this.TabChartVideo, this.ComVideoGrid,
                NewToolbar(NewLabel("Video"), this.cmbvideoList, NewLabel("Competitor"), this.cmbCompetitorVideoList),
                NewToolbar(NewButton("btnAddVideo", "Add Video", this.btnAddVideo_Click),
                    NewButton("btnAddComVideo", "Add Competitor Video", this.btnAddComVideo_Click),
                    NewButton("btnSuggestedVideo", "Suggest Videos", this.btnSuggestedVideo_Click),
                    NewButton("btnDeleteVideo", "Remove Video", this.btnDeleteVideo_Click),
                    NewButton("btnDeleteCompVideo", "Remove Competitor Video", this.btnDeleteCompVideo_Click),
                    NewButton("btnUpdateVideoRanking", "Update", this.btnUpdateVideoRanking_Click),
                    NewButton("btnforceUpdateVideoTabRanking", "Force Check", this.btnforceUpdateVideoTabRanking_Click),
                    NewButton("btnExportVideo", "Export", this.btnExportVideo_Click))));
            // 
            // tbchannel
            // 
            this.cmbChannelURL = NewCombo("cmbChannelURL", 220);
            this.cmbCompatitorChannelURL = NewCombo("cmbCompatitorChannelURL", 220);
            this.cmbCompatitorChannelURL.SelectionChangeCommitted += new System.EventHandler(this.cmbCompatitorChannelURL_SelectionChangeCommitted);
            this.cmbChannelView = NewPeriodCombo("cmbChannelView");
            this.cmbChannelView.SelectionChangeCommitted += new System.EventHandler(this.cmbChannelView_SelectionChangeCommitted);
            this.cmbChannelSubscriber = NewPeriodCombo("cmbChannelSubscriber");
            this.cmbChannelSubscriber.SelectionChangeCommitted += new System.EventHandler(this.cmbChannelSubscriber_SelectionChangeCommitted);
            this.ComChannelGrid = NewGrid("ComChannelGrid", "ID", "Your Channel", "Competitor Channel", "Channel Name", "Videos", "Daily Videos", "Views", "Daily Views", "Subscribers", "Daily Subscribers");
            this.ComChannelGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ComChannelGrid_MouseClick);
            this.chartChannelView = NewChart("chartChannelView");
            this.chartChannelSubscriber = NewChart("chartChannelSubscriber");
            this.panelchannelView = NewDetailPanel("panelchannelView");
            this.panelchannelSubscriber = NewDetailPanel("panelchannelSubscriber");
            this.TABChannelChart.TabPages.Add(NewChartPage("tbchannelviews", "Daily Views", this.chartChannelView, this.panelchannelView, this.cmbChannelView));
            this.TABChannelChart.TabPages.Add(NewChartPage("tbchannelsubscriber", "Daily Subscribers", this.chartChannelSubscriber, this.panelchannelSubscriber, this.cmbChannelSubscriber));
            this.TABChannelChart.SelectedIndexChanged += new System.EventHandler(this.TABChannelChart_SelectedIndexChanged);
            this.CompatitorTab.TabPages.Add(NewTabPage("tbchannel", "Channels", this.TABChannelChart, this.ComChannelGrid,
                NewToolbar(NewLabel("Your channel"), this.cmbChannelURL, NewLabel("Competitor"), this.cmbCompatitorChannelURL),
                NewToolbar(NewButton("btnAddCompetitor", "Add Competitor Channel", this.btnAddCompetitor_Click),
                    NewButton("btnSuggestedCompetitor", "Suggest Competitors", this.btnSuggestedCompetitor_Click),
                    NewButton("btnDeleteChannel", "Remove Channel", this.btnDeleteChannel_Click),
                    NewButton("btnUpdateChannelCompetitor", "Update", this.btnUpdateChannelCompetitor_Click),
                    NewButton("btnforceChannelUpdate", "Check Ranking", this.btnforceChannelUpdate_Click),
                    NewButton("btnExportChannel", "Export", this.btnExportChannel_Click))));
            // 
            // CompatitorTab
            // 
            this.CompatitorTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CompatitorTab.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.PanelCompetitor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelCompetitor.Controls.Add(this.CompatitorTab);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(33, 35, 60);
            this.ForeColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.PanelCompetitor);
            this.Controls.Add(this.LeftPanel);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TubeTracker";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
            this.Load += new System.EventHandler(this.Main_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static System.Windows.Forms.ComboBox NewCombo(string name, int width)
        {
            return new System.Windows.Forms.ComboBox { Name = name, Width = width, DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList };
        }

        /// <summary>
        /// The periods AppGlobals.SetToDaysForChannel knows, a week first.
        /// </summary>
        private static System.Windows.Forms.ComboBox NewPeriodCombo(string name)
        {
            var combo = NewCombo(name, 100);
            combo.Items.AddRange(new object[] { "Week", "1 Month", "3 Month", "6 Month", "Year" });
            combo.SelectedIndex = 0;
            return combo;
        }

        private static System.Windows.Forms.Label NewLabel(string text)
        {
            return new System.Windows.Forms.Label { Text = text, AutoSize = true, Margin = new System.Windows.Forms.Padding(6, 7, 0, 0) };
        }

        private static System.Windows.Forms.Button NewButton(string name, string text, System.EventHandler click)
        {
            var button = new System.Windows.Forms.Button { Name = name, Text = text, AutoSize = true, FlatStyle = System.Windows.Forms.FlatStyle.Flat, BackColor = System.Drawing.Color.FromArgb(102, 71, 119) };
            button.Click += click;
            return button;
        }

        private static System.Windows.Forms.FlowLayoutPanel NewToolbar(params System.Windows.Forms.Control[] controls)
        {
            var toolbar = new System.Windows.Forms.FlowLayoutPanel { Dock = System.Windows.Forms.DockStyle.Top, AutoSize = true };
            toolbar.Controls.AddRange(controls);
            return toolbar;
        }

        private static System.Windows.Forms.DataGridView NewGrid(string name, params string[] headers)
        {
            var grid = new System.Windows.Forms.DataGridView
            {
                Name = name, Dock = System.Windows.Forms.DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect, BackgroundColor = System.Drawing.Color.FromArgb(36, 23, 49),
                ForeColor = System.Drawing.Color.White, ColumnCount = headers.Length
            };
            grid.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(36, 23, 49);
            grid.DefaultCellStyle.ForeColor = System.Drawing.Color.White;
            grid.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            for (int i = 0; i < headers.Length; i++)
            {
                grid.Columns[i].HeaderText = headers[i];
            }
            grid.Columns[0].Visible = false;
            return grid;
        }

        private static System.Windows.Forms.DataVisualization.Charting.Chart NewChart(string name)
        {
            var chart = new CreateChart().GetChart();
            chart.Name = name;
            return chart;
        }

        /// <summary>
        /// The side panel that BindKeywordDataPanel fills with the clicked row.
        /// </summary>
        private static System.Windows.Forms.Panel NewDetailPanel(string name)
        {
            return new System.Windows.Forms.Panel { Name = name, Dock = System.Windows.Forms.DockStyle.Right, Width = 230, AutoScroll = true };
        }

        private static System.Windows.Forms.TabPage NewChartPage(string name, string text, System.Windows.Forms.Control chart, System.Windows.Forms.Panel details, System.Windows.Forms.ComboBox period)
        {
            var page = new System.Windows.Forms.TabPage(text) { Name = name, BackColor = System.Drawing.Color.FromArgb(33, 35, 60) };
            var top = new System.Windows.Forms.Panel { Dock = System.Windows.Forms.DockStyle.Top, Height = 28 };
            top.Controls.Add(period);
            page.Controls.Add(chart);
            page.Controls.Add(details);
            page.Controls.Add(top);
            return page;
        }

        /// <summary>
        /// A tab of the competitor panel: toolbars on top, the grid, and its chart tabs below.
        /// </summary>
        private static System.Windows.Forms.TabPage NewTabPage(string name, string text, System.Windows.Forms.TabControl charts, System.Windows.Forms.DataGridView grid, params System.Windows.Forms.Control[] toolbars)
        {
            var page = new System.Windows.Forms.TabPage(text) { Name = name, BackColor = System.Drawing.Color.FromArgb(33, 35, 60) };
            charts.Dock = System.Windows.Forms.DockStyle.Fill;
            grid.Dock = System.Windows.Forms.DockStyle.Top;
            grid.Height = 200;
            page.Controls.Add(charts);
            page.Controls.Add(grid);
            for (int i = toolbars.Length - 1; i >= 0; i--)
            {
                page.Controls.Add(toolbars[i]);
            }
            return page;
        }
    }
}
