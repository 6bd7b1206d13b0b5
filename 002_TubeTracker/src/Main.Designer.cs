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
                    AppGlobals.SetToDaysForChannel(cmbKeywordChartTime.Text.ToString()));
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
                    else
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
