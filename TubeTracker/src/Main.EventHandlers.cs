/*
 * Event handlers for the main form's grids, combo boxes, buttons and menus. A mouse click on one
 * of the three competitor grids first stores that grid's current row index in a shared field. A
 * right-click then builds a context menu whose items call other handlers in this class, and any
 * other click refreshes the detail panel for the active chart tab through BindKeywordDataPanel.
 * Most action and export handlers first test row 0 of their grid for a "no ... found" placeholder
 * text and stop with a message box if it is there. After that, they update the status strip and
 * start a refresh or force-update, delete the selected records through the manager classes and
 * then call RefreshData, or ask for a CSV path and pass it to a manager's export method.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using Seldatix;
using System.Diagnostics;

namespace TubeTracker
{
    public partial class Main
    {
       
        #region HomePage
        private void SelectAllKeyword_Click(object sender, System.EventArgs e)
        {
            // Selects every cell in KeywordGrid; the grid's selection mode decides whether this
            // appears as whole rows.
            this.KeywordGrid.SelectAll();
        }

 
        

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Process.Start with a web address asks the shell to open it, which normally means the
            // default browser.
            Process.Start("https://www.youtube.com/playlist?list=HELP_PLAYLIST_ID");
        }

        /// <summary>
        /// Runs only when the user commits a choice in the parent video combo, not when code
        /// changes its index.
        /// </summary>
        private void cmbvideoList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The competitor combo index and the video grid index are reset to 0 because both
            // lists are rebound for the new parent below, so earlier positions would point into a
            // different list.
            _lastParentVideoComboindex = cmbvideoList.SelectedIndex;
            _lastVideoComboindex = 0;
            _lastVideoindex = 0;
            // Convert.ToInt32 turns a null SelectedValue into 0, so a missing value and a
            // placeholder item with value 0 both fail the test below and leave the competitor
            // combo, grid and chart as they were.
            int parentVideo = Convert.ToInt32(cmbvideoList.SelectedValue);
            if (parentVideo > 0)
            {
                // Rebinds the competitor combo for this parent with the freshly reset index 0,
                // then reloads the competitor grid for the same parent ID, and redraws the chart
                // only after both have been rebound.
                ComboBoxHandler.BindCompetitonVideoTabCombo(cmbCompetitorVideoList, parentVideo, 0, VideoManager.Owner.Competitor, _lastVideoComboindex);
                LoadVideoCompetitorGrid(VideoManager.Owner.Competitor, parentVideo, parentVideo);
                setVideoChart();
                
            }

        }
        private void cmbCompetitorVideoList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Only the saved competitor combo position changes here. The parent selection and the
            // grid stay as they are, and the chart is redrawn for the new choice.
            _lastVideoComboindex = cmbCompetitorVideoList.SelectedIndex;
            setVideoChart();

        }

        private void btnSuggestedVideo_Click(object sender, EventArgs e)
        {
            // The dialog is built for the parent video ID currently in cmbvideoList and kept in
            // AppGlobals.SuggestVideo. It is shown modally over this form, and only an OK result
            // triggers RefreshData, so Cancel leaves every grid untouched.
            AppGlobals.SuggestVideo = new SuggestVideo(Convert.ToInt32(cmbvideoList.SelectedValue));
            if (AppGlobals.SuggestVideo.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                RefreshData();
            }
        }



        private void btnUpdateVideoRanking_Click(object sender, EventArgs e)
        {
            // A marquee progress bar shows activity without a percentage, because the length of
            // the refresh is not known here. The labels are set before the refresh starts so the
            // status is visible while it runs.
            toolStripStatusLabel2.Text = "";
            toolStripStatusLabel3.Text = "Status : Check Vodeos ranking";
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            toolStripStatusLabel1.Text = "Check Vodeos ranking";
            RefreshDataFromYoutube(Task.Runer.VideoVideoTab);
        }
        private void btnforceUpdateVideoTabRanking_Click(object sender, EventArgs e)
        {
            // CheckIsNovideoTab has already shown its message when it returns true, so this
            // handler only needs to return.
            if (CheckIsNovideoTab())
                return;
            toolStripStatusLabel2.Text = "";
            toolStripStatusLabel3.Text = "Status : Check Vodeos ranking";
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            toolStripStatusLabel1.Text = "Check Vodeos ranking";
            // A forced check runs for exactly one selected row; with zero rows, or two or more,
            // ForceUpdateVideoTab is not called.
            if (ComVideoGrid.SelectedRows.Count == 1)
            {
                // Cell 0 holds the record ID and cell 1 holds the display text that the
                // placeholder checks look at. The null-conditional keeps an empty cell from
                // throwing, and a null or empty ID skips the update.
                if (!string.IsNullOrEmpty(ComVideoGrid.SelectedRows[0].Cells[0].Value?.ToString()))
                {
                    ForceUpdateVideoTab(Convert.ToInt32(ComVideoGrid.SelectedRows[0].Cells[0].Value));
                }
            }
        }



        /// <summary>
        /// Forces a ranking check for one row of ComkeywordGrid; the same handler is also wired to
        /// the "Force Check Ranking" context menu item.
        /// </summary>
        private void btnforceComKeyword_Click(object sender, EventArgs e)
        {

            // Row 0 is tested because an empty grid shows a single placeholder row. The comparison
            // is exact and case-sensitive, so only the text "No Keywords found" stops the handler
            // here.
            if (ComkeywordGrid.Rows[0].Cells[1].Value != null)
            {
                if (ComkeywordGrid.Rows[0].Cells[1].Value?.ToString() == "No Keywords found")
                {
                    MessageBox.Show("You have not added any keywords in this project.", "No Keywords Found", MessageBoxButtons.OK,
                  MessageBoxIcon.Asterisk);
                    return;
                }
            }
            toolStripStatusLabel2.Text = "";
            toolStripStatusLabel3.Text = "Status : Check Keyword ranking";
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            toolStripStatusLabel1.Text = "Check Keyword ranking";
            if (ComkeywordGrid.SelectedRows.Count == 1)
            {
                // The placeholder text is tested again on the selected row itself. This way a
                // selected placeholder row never reaches Convert.ToInt32, even if row 0 was
                // skipped above because its cell 1 was null.
                if (ComkeywordGrid.SelectedRows[0].Cells[1].Value?.ToString() != "No Keywords found")
                {
                    if (!string.IsNullOrEmpty(ComkeywordGrid.SelectedRows[0].Cells[0].Value?.ToString()))
                    {
                        // Cell 0 is converted to an int and passed as the keyword ID;
                        // Convert.ToInt32 throws on text that is not a number.
                        ForceUpdateKeyword(Convert.ToInt32(ComkeywordGrid.SelectedRows[0].Cells[0].Value));
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the competitor keyword handler but for KeywordGrid. After the row-0
        /// placeholder test, it checks only that the selected row's ID cell is not empty.
        /// </summary>
        private void btnforceKeyword_Click(object sender, EventArgs e)
        {

            if (KeywordGrid.Rows[0].Cells[1].Value != null)
            {
                if (KeywordGrid.Rows[0].Cells[1].Value?.ToString() == "No Keywords found")
                {
                    MessageBox.Show("You have not added any keywords in this project.", "No Keywords Found", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return;
                }
            }
            toolStripStatusLabel2.Text = "";
            toolStripStatusLabel3.Text = "Status : Check Keyword ranking";
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            toolStripStatusLabel1.Text = "Check Keyword ranking";
            if (KeywordGrid.SelectedRows.Count == 1)
            {
                if (!string.IsNullOrEmpty(KeywordGrid.SelectedRows[0].Cells[0].Value?.ToString()))
                {
                    ForceUpdateKeyword(Convert.ToInt32(KeywordGrid.SelectedRows[0].Cells[0].Value));
                }
            }
        }

        #endregion
        #region Channels
        private void btnforceChannelUpdate_Click(object sender, EventArgs e)
        {
            // The channel placeholder test lowercases the text and uses Contains, so "No Channels
            // Found" matches in any casing and with surrounding text. The keyword handlers, by
            // contrast, compare the whole string exactly.
            if(ComChannelGrid.Rows[0].Cells[1].Value != null)
            {
                if(ComChannelGrid.Rows[0].Cells[1].Value.ToString().ToLower().Contains("no channels found"))
                {
                    MessageBox.Show("You have not added any channels in this project.", "No Channels Found", MessageBoxButtons.OK,
                     MessageBoxIcon.Asterisk);
                    return;
                }
            }
            toolStripStatusLabel2.Text = "";
            toolStripStatusLabel3.Text = "Status : Check Channel ranking";
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            toolStripStatusLabel1.Text = "Check Channel ranking";
            if (ComChannelGrid.SelectedRows.Count == 1)
            {
                // This selected-row test is an exact, case-sensitive comparison with "No Channels
                // Found", unlike the lowercase Contains test above.
                if (ComChannelGrid.SelectedRows[0].Cells[1].Value?.ToString() != "No Channels Found")
                {
                    if (!string.IsNullOrEmpty(ComChannelGrid.SelectedRows[0].Cells[0].Value?.ToString()))
                    {
                        ForceUpdateChannel(Convert.ToInt32(ComChannelGrid.SelectedRows[0].Cells[0].Value));
                    }
                }
            }
        }

        private void btnUpdateChannelCompetitor_Click(object sender, EventArgs e)
        {
            // Starts the channel refresh runner with the same status strip setup as the video
            // refresh.
            toolStripStatusLabel2.Text = "";
            toolStripStatusLabel3.Text = "Status : Check Channels ranking";
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            toolStripStatusLabel1.Text = "Check Channels ranking";
            RefreshDataFromYoutube(Task.Runer.Channel);

        }



        #endregion
        #region Keywords Chart
        private void TabChartVideo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chart is redrawn first, and then the detail panel that belongs to the newly
            // selected tab is filled from the current ComVideoGrid row.
            setVideoChart();
            BindVideoPanels();
        }


        /// <summary>
        /// Each of the three keyword chart filter combos redraws the chart for the video in
        /// cmbKeywordVideo; only that video ID is passed to setKeywordChart. SelectedIndexChanged
        /// also fires when code changes the index, so the region and rank combos redraw during
        /// binding too.
        /// </summary>
        private void cmbKeywordRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            int videoID = Convert.ToInt32(cmbKeywordVideo.SelectedValue);
            setKeywordChart(videoID);
        }

        /// <summary>
        /// SelectionChangeCommitted fires only for a user's choice, so filling this combo from code
        /// does not redraw the chart.
        /// </summary>
        private void cmbKeywordView_SelectionChangeCommitted(object sender, EventArgs e)
        {

            int videoID = Convert.ToInt32(cmbKeywordVideo.SelectedValue);
            setKeywordChart(videoID);
        }

        private void cmbKeywordRank_SelectedIndexChanged(object sender, EventArgs e)
        {
            int videoID = Convert.ToInt32(cmbKeywordVideo.SelectedValue);
            setKeywordChart(videoID);
        }
        #endregion
        #region Video
        /// <summary>
        /// The four video metric combos each redraw the video chart, and only after a
        /// user-committed selection.
        /// </summary>
        private void cmbVideoView_SelectionChangeCommitted(object sender, EventArgs e)
        {
            setVideoChart();
        }

        private void cmbVideoLike_SelectionChangeCommitted(object sender, EventArgs e)
        {
            setVideoChart();
        }

        private void cmbVideoComment_SelectionChangeCommitted(object sender, EventArgs e)
        {
            setVideoChart();
        }

        private void cmbVideoDislike_SelectionChangeCommitted(object sender, EventArgs e)
        {
            setVideoChart();
        }

        #endregion

        #region Etvanstalt
        /// <summary>
        /// Stores the row index for right-clicks and left-clicks alike. A right-click does not move
        /// the current cell of a DataGridView, so for a right-click this is the row last made
        /// current, which may not be the row under the pointer.
        /// </summary>
        private void ComkeywordGrid_MouseClick(object sender, MouseEventArgs e)
        {
            if (ComkeywordGrid.CurrentRow != null)
                _lastKeywordComindex = ComkeywordGrid.CurrentRow.Index;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // A new menu is built on every right-click. The variable MENUaddKeyword is pointed
                // at a new item for each entry, so earlier items stay in m.Items. Each Click
                // handler is another method of this class.
                ContextMenuStrip m = new ContextMenuStrip();

                ToolStripMenuItem MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Image = Properties.Resources.sugestkey;
                MENUaddKeyword.Text = "Add Keyword";
                MENUaddKeyword.Click += new System.EventHandler(this.btnAddUserKeyword_Click);
                m.Items.Add(MENUaddKeyword);

                MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Image = Properties.Resources.sugestkey;
                MENUaddKeyword.Text = "Add Your Video";
                MENUaddKeyword.Click += new System.EventHandler(this.btnAddUserVideo_Click);
                m.Items.Add(MENUaddKeyword);

                MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Image = Properties.Resources.sugestkey;
                MENUaddKeyword.Text = "Add Competitor Video";
                MENUaddKeyword.Click += new System.EventHandler(this.btnAddCompVideo_Click);
                m.Items.Add(MENUaddKeyword);

                MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Image = Properties.Resources.sugestkey;
                MENUaddKeyword.Text = "Suggest Keyword";
                MENUaddKeyword.Click += new System.EventHandler(this.btnSuggestKeyword_Click);
                m.Items.Add(MENUaddKeyword);
                // For a ContextMenuStrip, adding the string "-" inserts a separator line rather
                // than a text item.
                m.Items.Add("-");
                MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Image = Properties.Resources.sugestkey;
                MENUaddKeyword.Text = "Open in Browser";
                MENUaddKeyword.Click += new System.EventHandler(this.OpenComkeywordGridBrowser_Click);
                m.Items.Add(MENUaddKeyword);
                MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Image = Properties.Resources.sugestkey;
                MENUaddKeyword.Text = "View Keyword Details";
                MENUaddKeyword.Click += new System.EventHandler(this.OpenComKeywordDetials_Click);
                m.Items.Add(MENUaddKeyword);
                m.Items.Add("-");
                MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Text = "Force Check Ranking";
                MENUaddKeyword.Click += new System.EventHandler(this.btnforceComKeyword_Click);
                m.Items.Add(MENUaddKeyword);
                m.Items.Add("-");
                MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Text = "Remove Keyword";
                MENUaddKeyword.Click += new System.EventHandler(this.btnDeleteKeyword_Click);
                m.Items.Add(MENUaddKeyword);
                MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Text = "Remove Video";
                MENUaddKeyword.Click += new System.EventHandler(this.btnDeleteUserVideo_Click);
                m.Items.Add(MENUaddKeyword);
                MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Text = "Remove Competitor Video";
                MENUaddKeyword.Click += new System.EventHandler(this.btnDeleteCompkeywordVideoFromGrid_Click);
                m.Items.Add(MENUaddKeyword);

                m.Items.Add("-");
                MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Text = "Copy to Clipboard";
                MENUaddKeyword.Click += new System.EventHandler(this.Clipboard_ClickKeyword);
                m.Items.Add(MENUaddKeyword);
                MENUaddKeyword = new ToolStripMenuItem();
                MENUaddKeyword.Text = "Select All";
                MENUaddKeyword.Click += new System.EventHandler(this.SelectAllComKeyword_Click);
                m.Items.Add(MENUaddKeyword);
                // The point is relative to ComkeywordGrid, so the menu opens where the mouse was
                // clicked inside the grid.
                m.Show(ComkeywordGrid, new System.Drawing.Point(e.X, e.Y));
            }
            else
            {
                // Any button other than the right one, such as the left or middle button, fills
                // the detail panel for the active chart tab.
                BindComKeywordPanels();
            }

        }

        private void BindComKeywordPanels()
        {
            // This is a two-way choice: the "tbkeywordview" tab uses panelview, and every other
            // tab uses panelrank.
            if (TabKeywordChart.SelectedTab == TabKeywordChart.TabPages["tbkeywordview"])
            {
                BindKeywordDataPanel(panelview, ComkeywordGrid);
            }
            else
            {
                BindKeywordDataPanel(panelrank, ComkeywordGrid);
            }
        }

        /// <summary>
        /// Deletes the videos linked to the selected competitor keyword rows, after the placeholder
        /// guards below.
        /// </summary>
        private void btnDeleteCompkeywordVideoFromGrid_Click(object sender, EventArgs e)
        {
            if (ComkeywordGrid.Rows[0].Cells[1].Value != null)
            {
                if (ComkeywordGrid.Rows[0].Cells[1].Value?.ToString() == "No Keywords found")
                {
                    MessageBox.Show("You have not added any keywords in this project.", "No Keywords Found", MessageBoxButtons.OK,
                  MessageBoxIcon.Asterisk);
                    return;
                }
            }
            // Compares against the combo's text, so the guard triggers while the placeholder is
            // the current item.
            if (cmbKeywordVideo.Text == "No Video found")
            {
                MessageBox.Show("You have not added any competitor video in this project.", "No Keywords Found", MessageBoxButtons.OK,
                 MessageBoxIcon.Asterisk);
                return;
            }
            if (ComkeywordGrid.SelectedRows.Count > 0)
            {
                // The count in the prompt is the number of selected rows. Only Yes goes on to
                // delete, and No or closing the box does nothing.
                if (MessageBox.Show("Remove (" + ComkeywordGrid.SelectedRows.Count + ") video from this project.\n "
                            + "Are you sure you want to proceed?",
                            "Removal Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    for (int i = 0; i <= ComkeywordGrid.SelectedRows.Count - 1; i++)
                    {
                        // Although the variable is called videoID, cell 0 here is the keyword ID
                        // passed to GetKeyword; the video to delete is read from the returned
                        // keyword.
                        int videoID = Convert.ToInt32(ComkeywordGrid.SelectedRows[i].Cells[0].Value);
                        KeywordManager.Keyword k = KeywordManager.GetKeyword(KeywordManager.KeyowrdBY.ID, videoID, string.Empty);
                        // The video selected in cmbKeywordVideo is skipped. For example, if the
                        // selected keywords point to videos 3 and 5 and the combo's value is 3,
                        // only video 5 is deleted.
                        if (Convert.ToInt32(cmbKeywordVideo.SelectedValue) != k.VideoID)
                        {
                            VideoManager.DeleteVideo(k.VideoID);
                        }
                    }
                    // RefreshData runs once after the whole loop rather than once per deletion.
                    RefreshData();
                }
            }
            else
            {
                MessageBox.Show("Please select atleast one video from list.", "Select Video", MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Copies the selected cells as formatted clipboard data, using the grid's copy mode to
        /// decide whether headers are included.
        /// </summary>
        private void Clipboard_ClickKeyword(Object sender, EventArgs e)
        {
            // GetClipboardContent returns null when nothing is selected, and SetDataObject would
            // throw on null, so an empty selection does nothing.
            if (ComkeywordGrid.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    // SetDataObject throws ExternalException when another process holds the
                    // clipboard. That case is caught and reported, and the copy can be retried.
                    Clipboard.SetDataObject(ComkeywordGrid.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException)
                {
                    MessageBox.Show("The clipboard could not be accessed. Please try again.");
                }
            }
        }

        private void SelectAllComKeyword_Click(object sender, System.EventArgs e)
        {
            this.ComkeywordGrid.SelectAll();
        }

        #endregion
        #region Etvaschannel

        /// <summary>
        /// Works like the keyword grid handler but stores _lastChannelindex and builds the channel
        /// menu.
        /// </summary>
        private void ComChannelGrid_MouseClick(object sender, MouseEventArgs e)
        {
            if (ComChannelGrid.CurrentRow != null)
                _lastChannelindex = ComChannelGrid.CurrentRow.Index;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ContextMenuStrip m = new ContextMenuStrip();
                ToolStripMenuItem MENUaddKeywordChannel = new ToolStripMenuItem();
                MENUaddKeywordChannel.Image = Properties.Resources.create_new_project;
                MENUaddKeywordChannel.Text = "Add Competitor Channel";
                MENUaddKeywordChannel.Click += new System.EventHandler(this.btnAddCompetitor_Click);
                m.Items.Add(MENUaddKeywordChannel);
                MENUaddKeywordChannel = new ToolStripMenuItem();
                MENUaddKeywordChannel.Image = Properties.Resources.user;
                MENUaddKeywordChannel.Text = "Suggest Channels";
                MENUaddKeywordChannel.Click += new System.EventHandler(btnSuggestedCompetitor_Click);
                m.Items.Add(MENUaddKeywordChannel);
                m.Items.Add("-");
                MENUaddKeywordChannel = new ToolStripMenuItem();
                MENUaddKeywordChannel.Image = Properties.Resources.sugestkey;
                MENUaddKeywordChannel.Text = "Open in Browser";
                MENUaddKeywordChannel.Click += new System.EventHandler(this.OpenComChannelGridBrowser_Click);
                m.Items.Add(MENUaddKeywordChannel);
                MENUaddKeywordChannel = new ToolStripMenuItem();
                MENUaddKeywordChannel.Image = Properties.Resources.sugestkey;
                MENUaddKeywordChannel.Text = "View Channel Details";
                MENUaddKeywordChannel.Click += new System.EventHandler(this.ViewChannelDetails);
                m.Items.Add(MENUaddKeywordChannel);
                m.Items.Add("-");
                MENUaddKeywordChannel = new ToolStripMenuItem();
                MENUaddKeywordChannel.Text = "Check Ranking";
                // "Check Ranking" reuses btnforceChannelUpdate_Click, so it runs the same
                // placeholder and single-row checks as the toolbar button.
                MENUaddKeywordChannel.Click += new System.EventHandler(this.btnforceChannelUpdate_Click);
                m.Items.Add(MENUaddKeywordChannel);
                m.Items.Add("-");
                MENUaddKeywordChannel = new ToolStripMenuItem();
                MENUaddKeywordChannel.Text = "Remove Competitor Channel";
                MENUaddKeywordChannel.Click += new System.EventHandler(this.btnCompetionDeleteChannel_Click);
                m.Items.Add(MENUaddKeywordChannel);
                m.Items.Add("-");
                MENUaddKeywordChannel = new ToolStripMenuItem();
                MENUaddKeywordChannel.Text = "Copy to Clipboard";
                MENUaddKeywordChannel.Click += new System.EventHandler(this.Clipboard_ClickChannel);
                m.Items.Add(MENUaddKeywordChannel);
                MENUaddKeywordChannel = new ToolStripMenuItem();
                MENUaddKeywordChannel.Text = "Select All";
                MENUaddKeywordChannel.Click += new System.EventHandler(this.SelectAllComChannel_Click);
                m.Items.Add(MENUaddKeywordChannel);
                // The menu opens at the click point, given in ComChannelGrid coordinates.
                m.Show(ComChannelGrid, new System.Drawing.Point(e.X, e.Y));
            }
            else
            {
                BindChannelPanels();
            }

        }

        private void BindChannelPanels()
        {
            // Only the views and subscriber tabs have a panel. If any other tab is selected,
            // nothing is bound.
            if (TABChannelChart.SelectedTab == TABChannelChart.TabPages["tbchannelviews"])
            {
                BindKeywordDataPanel(panelchannelView, ComChannelGrid);
            }
            else if (TABChannelChart.SelectedTab == TABChannelChart.TabPages["tbchannelsubscriber"])
            {
                BindKeywordDataPanel(panelchannelSubscriber, ComChannelGrid);
            }
        }

        /// <summary>
        /// Deletes the selected competitor channels; cell 0 of each selected row is the channel
        /// source ID.
        /// </summary>
        private void btnCompetionDeleteChannel_Click(object sender, EventArgs e)
        {
            if (ComChannelGrid.SelectedRows.Count > 0)
            {
                if (MessageBox.Show("Remove (" + ComChannelGrid.SelectedRows.Count + ") channels from this project.\n "
                            + "Are you sure you want to proceed?",
                            "Removal Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    for (int i = 0; i <= ComChannelGrid.SelectedRows.Count - 1; i++)
                    {
                        int sourceID = Convert.ToInt32(ComChannelGrid.SelectedRows[i].Cells[0].Value);
                        // The channel selected in cmbChannelURL is never deleted. For example,
                        // with source IDs 4 and 8 selected and a combo value of 4, only channel 8
                        // is removed.
                        if (Convert.ToInt32(cmbChannelURL.SelectedValue) != sourceID)
                        {
                            ChannelManager.DeleteChannel(sourceID);
                        }
                    }
                    // The grid and the combos are rebuilt once, after every deletion has run.
                    RefreshData();
                }
            }
            else
            {
                MessageBox.Show("Please select atleast one channel from list.", "Select Channel", MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
            }
        }
        private void Clipboard_ClickChannel(Object sender, EventArgs e)
        {
            // Same clipboard copy as for the keyword grid: an empty selection is skipped and a
            // busy clipboard is reported.
            if (ComChannelGrid.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    Clipboard.SetDataObject(ComChannelGrid.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException)
                {
                    MessageBox.Show("The Clipboard could not be accessed. Please try again.");
                }
            }
        }
        private void SelectAllComChannel_Click(object sender, EventArgs e)
        {
            this.ComChannelGrid.SelectAll();
        }

        #endregion
        #region Etvavideo
        /// <summary>
        /// Works like the other two grid handlers but stores _lastVideoindex and builds the video
        /// menu.
        /// </summary>
        private void ComVideoGrid_MouseClick(object sender, MouseEventArgs e)
        {
            if (ComVideoGrid.CurrentRow != null)
                _lastVideoindex = ComVideoGrid.CurrentRow.Index;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ContextMenuStrip m = new ContextMenuStrip();
                ToolStripMenuItem MENUaddVideo = new ToolStripMenuItem();
                MENUaddVideo.Image = Properties.Resources.create_new_project;
                MENUaddVideo.Text = "Add Video";
                MENUaddVideo.Click += new System.EventHandler(this.btnAddVideo_Click);
                m.Items.Add(MENUaddVideo);
                MENUaddVideo = new ToolStripMenuItem();
                MENUaddVideo.Image = Properties.Resources.video;
                MENUaddVideo.Text = "Add Competitor Video";
                MENUaddVideo.Click += new System.EventHandler(this.btnAddComVideo_Click);
                m.Items.Add(MENUaddVideo);

                MENUaddVideo = new ToolStripMenuItem();
                MENUaddVideo.Image = Properties.Resources.video;
                MENUaddVideo.Text = "Suggest Video";
                MENUaddVideo.Click += new System.EventHandler(btnSuggestedVideo_Click);
                m.Items.Add(MENUaddVideo);
                m.Items.Add("-");
                MENUaddVideo = new ToolStripMenuItem();
                MENUaddVideo.Image = Properties.Resources.video;
                MENUaddVideo.Text = "Open in Browser";
                MENUaddVideo.Click += new System.EventHandler(this.OpenComVideoGridBrowser_Click);
                m.Items.Add(MENUaddVideo);
                MENUaddVideo = new ToolStripMenuItem();
                MENUaddVideo.Image = Properties.Resources.video;
                MENUaddVideo.Text = "View Details";
                MENUaddVideo.Click += new System.EventHandler(this.ViewVideoDetails_Click);
                m.Items.Add(MENUaddVideo);
                m.Items.Add("-");
                MENUaddVideo = new ToolStripMenuItem();
                MENUaddVideo.Text = "Force Check  Ranking";
                // "Force Check Ranking" reuses the toolbar handler, so the placeholder guard and
                // the single-row rule apply here as well.
                MENUaddVideo.Click += new System.EventHandler(btnforceUpdateVideoTabRanking_Click);
                m.Items.Add(MENUaddVideo);
                m.Items.Add("-");
                MENUaddVideo = new ToolStripMenuItem();
                MENUaddVideo.Text = "Remove Video";
                MENUaddVideo.Click += new System.EventHandler(this.btnDeleteVideo_Click);
                m.Items.Add(MENUaddVideo);
                MENUaddVideo = new ToolStripMenuItem();
                MENUaddVideo.Text = "Remove Competitor Video";
                MENUaddVideo.Click += new System.EventHandler(this.btnDeleteCompVideoFromGrid_Click);
                m.Items.Add(MENUaddVideo);
                m.Items.Add("-");
                MENUaddVideo = new ToolStripMenuItem();
                MENUaddVideo.Text = "Copy to Clipboard";
                MENUaddVideo.Click += new System.EventHandler(this.ClipboardVideo_Click);
                m.Items.Add(MENUaddVideo);
                MENUaddVideo = new ToolStripMenuItem();
                MENUaddVideo.Text = "Select All";
                MENUaddVideo.Click += new System.EventHandler(this.SelectAllvideo_Click);
                m.Items.Add(MENUaddVideo);
                // The menu opens at the click point, given in ComVideoGrid coordinates.
                m.Show(ComVideoGrid, new System.Drawing.Point(e.X, e.Y));
            }
            else
            {
                BindVideoPanels();
            }

        }

        private void BindVideoPanels()
        {
            // There are three tab-to-panel pairs: views, likes and comments. Any other selected
            // tab leaves the panels unchanged.
            if (TabChartVideo.SelectedTab == TabChartVideo.TabPages["tbvideoview"])
            {
                BindKeywordDataPanel(pannelvideoview, ComVideoGrid);
            }
            else if (TabChartVideo.SelectedTab == TabChartVideo.TabPages["tbvideolike"])
            {
                BindKeywordDataPanel(panelvideolike, ComVideoGrid);
            }
            else if (TabChartVideo.SelectedTab == TabChartVideo.TabPages["tbvideocomment"])
            {
                BindKeywordDataPanel(panelvideocomments, ComVideoGrid);
            }
        }
        /// <summary>
        /// Removes the selected competitor videos from the video tab through DeletetabVideo.
        /// </summary>
        private void btnDeleteCompVideoFromGrid_Click(object sender, EventArgs e)
        {
            if (CheckIsNovideoTab())
                return;
            if (ComVideoGrid.SelectedRows.Count > 0)
            {
                if (MessageBox.Show("Remove (" + ComVideoGrid.SelectedRows.Count + ") video from this project.\n "
                        + "Are you sure you want to proceed?",
                        "Removal Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Each row's cell 0 is a video ID.
                    for (int i = 0; i <= ComVideoGrid.SelectedRows.Count - 1; i++)
                    {
                        int videoID = Convert.ToInt32(ComVideoGrid.SelectedRows[i].Cells[0].Value);

                        // The parent video selected in cmbvideoList is skipped, so it cannot be
                        // removed from its own tab. For example, with IDs 12 and 15 selected and a
                        // parent of 12, only 15 is removed.
                        if (videoID != Convert.ToInt32(cmbvideoList.SelectedValue))
                        {
                            VideoManager.DeletetabVideo(videoID);
                        }
                    }
                    RefreshData();
                }
            }
            else
            {
                MessageBox.Show("Please select atleast one video from list.", "Select Video", MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// A shared guard for the video tab. It returns true, after showing a message, only when
        /// row 0's cell 1 contains "no videos found" in any casing. A null cell or any other text
        /// returns false.
        /// </summary>
        private bool CheckIsNovideoTab()
        {
            if (ComVideoGrid.Rows[0].Cells[1].Value != null)
            {
                if (ComVideoGrid.Rows[0].Cells[1].Value.ToString().ToLower().Contains("no videos found"))
                {
                    MessageBox.Show("You have not added any videos in this project.", "No Videos Found", MessageBoxButtons.OK,
                      MessageBoxIcon.Asterisk);
                    return true;
                }
            }
            return false;
        }

        private void SelectAllvideo_Click(object sender, EventArgs e)
        {
            this.ComVideoGrid.SelectAll();
        }

        private void ClipboardVideo_Click(Object sender, EventArgs e)
        {
            // Same clipboard copy as for the other grids: nothing is done without a selection, and
            // a locked clipboard only shows a message.
            if (ComVideoGrid.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    Clipboard.SetDataObject(ComVideoGrid.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException)
                {
                    MessageBox.Show("The Clipboard could not be accessed. Please try again.");
                }
            }
        }
        #endregion
        #region Menus
        private void btnDeleteKey_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The account name is used both in the prompt and as the caption.
        /// </summary>
        private void closeProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you really want to exit \"" + AppGlobals.Account.Name + "\" ?", AppGlobals.Account.Name, MessageBoxButtons.YesNo,
               MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The flag is cleared before Close because Close raises FormClosed, where a true
                // flag would end the whole application. A new Start form is then created, stored
                // in AppGlobals.Start and shown.
                _Isclose = false;
                Close();
                AppGlobals.Start = new Start();
                AppGlobals.Start.Show();
            }
        }



        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only a close that did not come from the close-project path exits the application;
            // that path sets the flag to false.
            if (_Isclose)
                Application.Exit();

        }


        #endregion
       
        #region CVS
        /// <summary>
        /// Exports the project's keywords to a CSV file.
        /// </summary>
        private void btnExportKeyword_Click(object sender, EventArgs e)
        {
            if (KeywordGrid.Rows[0].Cells[1].Value != null)
            {
                // An exact, case-sensitive placeholder test, the same as in the keyword
                // force-check handlers.
                if (KeywordGrid.Rows[0].Cells[1].Value?.ToString() == "No Keywords found")
                {
                    MessageBox.Show("You have not added any keywords in this project.", "No Keywords Found", MessageBoxButtons.OK,
             MessageBoxIcon.Asterisk);
                    return;
                }
            }
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            // The filter offers two choices, CSV files and all files.
            saveFileDialog1.Filter = "CSV files (*.csv)|*.csv;*.csv|All files (*.*)|*.*";

            // Globals.MakeFileName builds the suggested file name from the word "keywords".
            saveFileDialog1.FileName = Globals.MakeFileName("keywords");

            DialogResult result = saveFileDialog1.ShowDialog();
            // A SaveFileDialog returns OK when a path is confirmed, so Cancel leaves the export
            // undone.
            if (result == DialogResult.Yes || result == DialogResult.OK)
            {
                // KeywordManager.ExportKeywords receives only the file path.
                KeywordManager.ExportKeywords(saveFileDialog1.FileName);
            }
        }

        private void btnExportVideo_Click(object sender, EventArgs e)
        {
            if (ComVideoGrid.Rows[0].Cells[1].Value != null)
            {
                // Uses the same lowercase Contains test as CheckIsNovideoTab.
                if(ComVideoGrid.Rows[0].Cells[1].Value.ToString().ToLower().Contains("no videos found"))
                {
                    MessageBox.Show("You have not added any videos in this project.", "No Videos Found", MessageBoxButtons.OK,
                           MessageBoxIcon.Asterisk);
                    return;
                }
            }
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "CSV files (*.csv)|*.csv;*.csv|All files (*.*)|*.*";

            saveFileDialog1.FileName = Globals.MakeFileName("Videos");

            DialogResult result = saveFileDialog1.ShowDialog();
            if (result == DialogResult.Yes || result == DialogResult.OK)
            {
                // The parent video ID from cmbvideoList is passed twice, just as
                // LoadVideoCompetitorGrid receives it. A null selection converts to 0.
                int videoID = Convert.ToInt32(cmbvideoList.SelectedValue);

                VideoManager.ExportCompetitionVideos(saveFileDialog1.FileName, videoID, videoID);
            }
        }

        private void btnExportChannel_Click(object sender, EventArgs e)
        {

            if(ComChannelGrid.Rows[0].Cells[1].Value != null)
            {
                // Uses the lowercase Contains placeholder test, as the channel force-check does.
                if(ComChannelGrid.Rows[0].Cells[1].Value.ToString().ToLower().Contains("no channels found"))
                {
                    MessageBox.Show("You have not added any channels in this project.", "No Channels Found", MessageBoxButtons.OK,
                           MessageBoxIcon.Asterisk);
                    return;
                }
            }

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "CSV files (*.csv)|*.csv;*.csv|All files (*.*)|*.*";

            saveFileDialog1.FileName = Globals.MakeFileName("Channels");

            DialogResult result = saveFileDialog1.ShowDialog();
            if (result == DialogResult.Yes || result == DialogResult.OK)
            {
                // ChannelManager.ExportChannel receives only the path; no channel selection is
                // passed in.
                ChannelManager.ExportChannel(saveFileDialog1.FileName);
            }
        }
        // Create Image file.
        public void SaveAsBitmap(Control control, string fileName)
        {
            // Make and draw the Bitmap.
            System.Drawing.Graphics gr = control.CreateGraphics();
            // The bitmap has the control's current width and height, so a control sized zero in
            // either dimension makes the Bitmap constructor throw.
            System.Drawing.Bitmap bm = new System.Drawing.Bitmap(control.Width, control.Height);
            // DrawToBitmap paints the control and its child controls into the bitmap, starting at
            // the bitmap's top-left corner.
            control.DrawToBitmap(bm, new System.Drawing.Rectangle(0, 0, control.Width, control.Height));
            // A bitmap created in memory has no source format, so Save with only a path writes PNG
            // data whatever extension fileName has.
            bm.Save(fileName);
            // Disposing the bitmap after Save frees its GDI+ handle right away instead of waiting
            // for the garbage collector.
            bm.Dispose();
            gr.Dispose();
        }
        #endregion
    }
}
