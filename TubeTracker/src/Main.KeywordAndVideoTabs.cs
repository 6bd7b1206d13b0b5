/*
 * Handles the keyword tab and the video comparison tab of the main form. The keyword handlers
 * check the keyword and video combo selections, open the shared AddVideo or AddRegion dialog, call
 * KeywordManager or VideoManager to add or remove records, and then call RefreshData. The field
 * _lastindex records the keyword combo position so that rebinding can reselect it. On the video
 * tab, BindVideoCompetitorTAB binds the parent video combo first, fills the grid through
 * LoadVideoCompetitorGrid, binds the competitor combo, and finally calls setVideoChart.
 * setVideoChart reads both combos and the selected chart tab, then hands the result to
 * BindVideoChartData.
 */
using Microsoft.Win32;
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Drawing2D;
using Seldatix;
using Newtonsoft.Json.Linq;


namespace TubeTracker
{
	public partial class Main : Form
	{
		/// <summary>
		/// Adds the user's own video to the selected keyword, allowing one video per keyword. The
		/// keyword must be selected with a positive id, and cmbKeywordVideo must have no selected
		/// value. The dialog result is ignored, so the video combo is rebound after the dialog
		/// closes whether or not the user confirmed.
		/// </summary>
		private void btnAddUserVideo_Click(object sender, EventArgs e)
		{

			if (cmbKeywordtext.SelectedValue != null)
			{
				// Saved before the dialog opens so the keyword combo can be rebound at the same
				// position afterwards.
				_lastindex = cmbKeywordtext.SelectedIndex;
				var KeywordId = Convert.ToInt32(cmbKeywordtext.SelectedValue);
				if (KeywordId > 0)
				{

					// A null selected value in the video combo means this keyword has no video
					// yet; any other value takes the refusal branch below.
					if (cmbKeywordVideo.SelectedValue == null)
					{
						AppGlobals.AddVideo = new AddVideo(AddVideo.Work.AddVideo, KeywordId, 0);
						AppGlobals.AddVideo.ShowDialog(this);
						// Rereads the keyword by its ID to get the VideoID the dialog may have
						// stored. That VideoID is then passed as the selection for the rebound
						// video combo.
						var keyword = Seldatix.KeywordManager.GetKeyword(KeywordManager.KeyowrdBY.ID, KeywordId, "");
						var KeywordObj = (KeywordManager.Keyword)keyword;
						var _lastVideoComboindex = KeywordObj.VideoID;
						ComboBoxHandler.BindkeywordVideoCombo(cmbKeywordVideo, 0, _lastVideoComboindex, VideoManager.Owner.Yours, cmbKeywordtext, _lastindex);
						RefreshData();
					}
					else
					{
						MessageBox.Show("You can only add one video for each keyword.", "Video not Added", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
				{
					MessageBox.Show("Please select your video.", "Select Video", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{
				MessageBox.Show("Please add your keyword first.", "Select Keyword", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

		}
		/// <summary>
		/// Adds a competitor video under the user's video for the selected keyword. Both combos
		/// need a value. The user's video id goes in as the first id and the keyword id as the
		/// second. If the keyword id is not positive, nothing is shown at all. RefreshData runs
		/// only when the dialog returns OK.
		/// </summary>
		private void btnAddCompVideo_Click(object sender, EventArgs e)
		{
			if (cmbKeywordVideo.SelectedValue != null && cmbKeywordtext.SelectedValue != null)
			{
				_lastindex = cmbKeywordtext.SelectedIndex;
				var ChildID = Convert.ToInt32(cmbKeywordVideo.SelectedValue);
				if (ChildID > 0)
				{
					var ParentID = Convert.ToInt32(cmbKeywordtext.SelectedValue);
					if (ParentID > 0)
					{
						AppGlobals.AddVideo = new AddVideo(AddVideo.Work.AddCompetitorVideo, ChildID, ParentID);
						AppGlobals.AddVideo.SetText("Add your Competitor's Video", "Add your competitor's Video for comparison");
						if (AppGlobals.AddVideo.ShowDialog(this) == DialogResult.OK)
						{
							RefreshData();
						}
					}

				}
				else
				{
					MessageBox.Show("Please select your video.", "Select Video", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{
				MessageBox.Show("Please add your video first.", "Add your Video", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		/// <summary>
		/// Opens the region dialog with the account id and the regions currently cached. On OK,
		/// AppGlobals.dctregion is reloaded for the account before RefreshData, so that later reads
		/// see the region set the dialog saved.
		/// </summary>
		private void brnAddRegion_Click(object sender, EventArgs e)
		{
			AppGlobals.AddRegion = new AddRegion(AppGlobals.Account.Id, AppGlobals.dctregion.Values.ToList());
			if (AppGlobals.AddRegion.ShowDialog(this) == DialogResult.OK)
			{

				AppGlobals.dctregion = Seldatix.RegionManager.GetRegionCollectionByAccount(AppGlobals.Account.Id);
				RefreshData();
			}
		}

		/// <summary>
		/// Opens AddVideo in keyword mode. On OK, only the keyword combo is rebound, at the
		/// remembered index; RefreshData is not called here.
		/// </summary>
		private void btnAddUserKeyword_Click(object sender, EventArgs e)
		{
			_lastindex = cmbKeywordtext.SelectedIndex;
			AppGlobals.AddVideo = new AddVideo(AddVideo.Work.AddKeyword);
			AppGlobals.AddVideo.SetText("Add new  Keyword", "You can add a keyword over here and monitor how your videos rank for it.");
			if (AppGlobals.AddVideo.ShowDialog(this) == DialogResult.OK)
			{
				ComboBoxHandler.BindkeywordCombo(cmbKeywordtext, _lastindex);

			}
		}
		/// <summary>
		/// Convert.ToInt32 returns 0 for a null SelectedValue, so an empty keyword combo takes the
		/// else branch and shows the "no keywords" message.
		/// </summary>
		private void btnDeleteKeyword_Click(object sender, EventArgs e)
		{
			var keyword = Convert.ToInt32(cmbKeywordtext.SelectedValue);
			if (keyword > 0)
			{
				if (MessageBox.Show(string.Format("Remove ({0}) keyword from this project.\n Are you sure you want to proceed?", cmbKeywordtext.Text), "Removal Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					_lastindex = cmbKeywordtext.SelectedIndex;
					// Moves the remembered selection back one entry so that the combo lands on a
					// neighbouring keyword after the delete. Deleting index 3 of 5 leaves
					// _lastindex at 2. Deleting index 0, or the only item, leaves it at 0.
					if (cmbKeywordtext.Items.Count > 1 && _lastindex > 0)
					{
						_lastindex = _lastindex - 1;
					}
					else
					{
						_lastindex = 0;
					}
					// The keyword is deleted first. The video combo still shows that keyword's
					// video because no refresh has run yet, so its id can still be read and the
					// linked video record deleted too.
					Seldatix.KeywordManager.DeleteKeyword(keyword);
					var videoid = Convert.ToInt32(cmbKeywordVideo.SelectedValue);
					if (videoid > 0)
					{
						Seldatix.VideoManager.DeleteParentChildVideo(videoid);
					}
					RefreshData();
				}
			}
			else
			{
				MessageBox.Show("You have not added any keywords in this project.", "No Keywords Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
		}

		/// <summary>
		/// Refuses when the first cell of the keyword grid holds the placeholder text written when
		/// there are no keywords. Otherwise it removes the selected user video after confirmation.
		/// </summary>
		private void btnDeleteUserVideo_Click(object sender, EventArgs e)
		{
			if (ComkeywordGrid.Rows[0].Cells[1].Value != null)
			{
				if (ComkeywordGrid.Rows[0].Cells[1].Value.ToString() == "No Keywords found")
				{
					MessageBox.Show("You have not added any keywords in this project.", "No Keywords Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}

			var video = Convert.ToInt32(cmbKeywordVideo.SelectedValue);
			if (video > 0)
			{
				if (MessageBox.Show(string.Format("Remove ({0}) video from this project.\n Are you sure you want to proceed?", cmbKeywordVideo.Text), "Removal Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Sets the keyword's VideoID to 0 before deleting the video record, so the
					// keyword no longer points at it. This also lets the add-video handler accept
					// a new video for the keyword.
					var keyword = Convert.ToInt32(cmbKeywordtext.SelectedValue);
					var KeywordObj = new KeywordManager.Keyword();
					KeywordObj.ID = keyword;
					KeywordObj.VideoID = 0;
					Seldatix.KeywordManager.UpdateVideoID(KeywordObj);
					Seldatix.VideoManager.DeleteParentChildVideo(video);
					RefreshData();
				}
			}
		}
		/// <summary>
		/// Removes a competitor video by passing the video id together with the current keyword id
		/// to the two-argument DeleteKeyword. It then deletes the video record and refreshes.
		/// </summary>
		private void btnDeleteCompetitorVideo_Click(object sender, EventArgs e)
		{
			var video = Convert.ToInt32(cmbKeywordComVideoURL.SelectedValue);
			if (video > 0)
			{
				if (MessageBox.Show(string.Format("Remove ({0}) video from this project.\n Are you sure you want to proceed?", cmbKeywordComVideoURL.Text), "Removal Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Seldatix.KeywordManager.DeleteKeyword(video, Convert.ToInt32(cmbKeywordtext.SelectedValue));
					Seldatix.VideoManager.DeleteParentChildVideo(video);
					RefreshData();
				}
			}
		}
		/// <summary>
		/// Opens the same AddRegion dialog as the add button and follows the same
		/// reload-then-refresh path on OK.
		/// </summary>
		private void btnDeleteRegion_Click(object sender, EventArgs e)
		{
			AppGlobals.AddRegion = new AddRegion(AppGlobals.Account.Id, AppGlobals.dctregion.Values.ToList());
			if (AppGlobals.AddRegion.ShowDialog(this) == DialogResult.OK)
			{
				AppGlobals.dctregion = Seldatix.RegionManager.GetRegionCollectionByAccount(AppGlobals.Account.Id);
				RefreshData();
			}
		}
		/// <summary>
		/// Sets the status strip to a marquee progress bar and a ranking message. It then calls
		/// RefreshDataFromYoutube three times, in this order: keyword, keyword with regions, and
		/// video.
		/// </summary>
		private void btnUpdateKeyword_Click(object sender, EventArgs e)
		{
			toolStripStatusLabel2.Text = "";
			toolStripStatusLabel3.Text = "Status : Check Keywords ranking";
			toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			toolStripStatusLabel1.Text = "Check Keywords ranking";

			RefreshDataFromYoutube(Task.Runer.Keyword);
			RefreshDataFromYoutube(Task.Runer.KeywodUpdateWitRegions);
			RefreshDataFromYoutube(Task.Runer.Video);
		}

		/// <summary>
		/// Switching chart tabs redraws the keyword chart for the user video now selected, then
		/// rebinds the comparison panels.
		/// </summary>
		private void TabKeywordChart_SelectedIndexChanged(object sender, EventArgs e)
		{
			var ID = Convert.ToInt32(cmbKeywordVideo.SelectedValue);
			setKeywordChart(ID);
			BindComKeywordPanels();
		}
		/// <summary>
		/// SelectionChangeCommitted fires only on user changes, not when code sets the index, so
		/// rebinding inside this handler does not start it again. BindCombo runs first because the
		/// chart below reads the video it leaves selected in cmbKeywordVideo. The keyword id is
		/// passed as both grid ids.
		/// </summary>
		private void cmbKeywordtext_SelectionChangeCommitted(object sender, EventArgs e)
		{
			_lastindex = cmbKeywordtext.SelectedIndex;
			var KeywordID = Convert.ToInt32(cmbKeywordtext.SelectedValue);
			if (KeywordID > 0)
			{
				BindCombo(Convert.ToInt32(cmbKeywordtext.SelectedValue));
				LoadKeyWordCompetitorGrid(KeywordManager.Owner.Self, KeywordID, KeywordID);
				var videoId = Convert.ToInt32(cmbKeywordVideo.SelectedValue);
				setKeywordChart(videoId);
			}

		}
		/// <summary>
		/// Reads the user video combo rather than the sender, so the chart is always drawn for the
		/// user's video of the current keyword.
		/// </summary>
		private void cmCompVideoURL_SelectionChangeCommitted(object sender, EventArgs e)
		{
			var videoId = Convert.ToInt32(cmbKeywordVideo.SelectedValue);
			if (videoId > 0)
			{
				setKeywordChart(videoId);
			}
		}
		private void cmbKeywordRegion_SelectionChangeCommitted(object sender, EventArgs e)
		{

		}
		#region Video 
		/// <summary>
		/// Order matters here. The parent combo is bound first because VideoID is read from it, and
		/// the chart comes last because setVideoChart reads both combos. A VideoID of 0 (no videos)
		/// still loads the grid, which then shows its placeholder row.
		/// </summary>
		private void BindVideoCompetitorTAB()
		{
			TabChartVideo.BringToFront();
			ComboBoxHandler.BindAllVideoCombo(cmbvideoList, _lastParentVideoComboindex);
			ComVideoGrid.Rows.Clear();
			ComVideoGrid.Refresh();
			var VideoID = Convert.ToInt32(cmbvideoList.SelectedValue);
			LoadVideoCompetitorGrid(VideoManager.Owner.Competitor, VideoID, VideoID);
			if (VideoID > 0)
			{
				ComboBoxHandler.BindCompetitonVideoTabCombo(cmbCompetitorVideoList, VideoID, 0, VideoManager.Owner.Competitor, _lastVideoComboindex);
			}
			else
			{
				// DataSource must be cleared before Items can be edited by hand. The "No Video
				// found" text is matched in setVideoChart so it is not treated as a channel name.
				cmbCompetitorVideoList.DataSource = null;
				cmbCompetitorVideoList.Items.Clear();
				cmbCompetitorVideoList.Items.Add("No Video found");
				cmbCompetitorVideoList.SelectedIndex = 0;
			}
			BindVideoPanels();
			setVideoChart();
		}

		/// <summary>
		/// Rebuilds the comparison grid by cloning the grid's empty new-row entry for each video.
		/// AllowUserToAddRows is switched on so that entry exists even when the grid has no rows,
		/// and it is switched off at the end to hide it. The first entry is the parent video; its
		/// competitors follow. Null entries are skipped.
		/// </summary>
		private void LoadVideoCompetitorGrid(VideoManager.Owner type, int VideoID, int parentid)
		{
			ComVideoGrid.AutoGenerateColumns = false;
			ComVideoGrid.Rows.Clear();
			ComVideoGrid.AllowUserToAddRows = true;
			ComVideoGrid.Refresh();
			var row = 0;
			List<VideoManager.Video> lstvideo = new List<VideoManager.Video>();

			// The parent video is fetched by its id and placed first, so it lands at row 0.
			if (VideoID > 0)
			{
				lstvideo.Add(Seldatix.VideoManager.GetVideoTab(VideoID));
			}

			if (parentid > 0)
			{
				// Competitors are looked up with VideoID as the parent; parentid only decides
				// whether this lookup runs.
				var lstchild = Seldatix.VideoManager.GetVideosTabCollection(VideoManager.Owner.Competitor, VideoID, 0);
				if (lstchild != null && lstchild.Count > 0)
				{
					lstvideo.AddRange(lstchild);
				}
			}

			if (lstvideo != null && lstvideo.Count > 0)
			{
				foreach (VideoManager.Video video in lstvideo)
				{
					if (video != null)
					{
						var newrow = (DataGridViewRow)ComVideoGrid.Rows[row].Clone();
						// The user's own top-level video puts its id in column 1, with left
						// padding; any other video uses column 2. Columns 3 to 11 are laid out the
						// same way in both branches. Each numeric cell shows a "#,##0" string, for
						// example 1234567 as "1,234,567", and keeps the raw number in Tag.
						if (video.owner == VideoManager.Owner.Yours && video.ParentID == 0)
						{
							newrow.Cells[0].Value = video.ID;
							newrow.Cells[1].Value = video.VideoID;
							newrow.Cells[1].Tag = video.VideoID;
							newrow.Cells[1].Style.Padding = new Padding(10, 0, 0, 0);
							newrow.Cells[1].ToolTipText = "Video ID: " + video.VideoID;
							newrow.Cells[3].Value = video.ChannelTitle;
							newrow.Cells[3].Tag = video.ChannelTitle;
							newrow.Cells[3].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
							newrow.Cells[3].ToolTipText = "Channel Title: " + video.ChannelTitle;
							newrow.Cells[4].Value = video.Title;
							newrow.Cells[4].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
							newrow.Cells[4].Tag = video.Title;
							newrow.Cells[4].ToolTipText = "Title: " + video.Title;
							newrow.Cells[5].Value = video.PublishAt;
							newrow.Cells[5].Tag = video.PublishAt;
							newrow.Cells[5].ToolTipText = "Add on: " + video.PublishAt.ToString();
							newrow.Cells[6].Value = video.ViewCount.ToString("#,##0");
							newrow.Cells[6].Tag = video.ViewCount;
							newrow.Cells[6].ToolTipText = "Views : " + video.ViewCount.ToString("#,##0");

							// GetStyles maps each change difference to a font and colour. These
							// styles are applied only to the today's-change columns 7, 9 and 11.
							var styles = AppGlobals.GetStyles(video.ChangeViewsDiff);
							newrow.Cells[7].Value = video.ChangeViews.ToString("#,##0");
							newrow.Cells[7].Style.Font = styles.font;
							newrow.Cells[7].Style.ForeColor = styles.color;
							newrow.Cells[7].Tag = video.ChangeViews;
							newrow.Cells[7].ToolTipText = "Today's Views : " + video.ChangeViews.ToString("#,##0");

							newrow.Cells[8].Value = video.NumLikes.ToString("#,##0");
							newrow.Cells[8].Tag = video.NumLikes;
							newrow.Cells[8].ToolTipText = "Likes : " + video.NumLikes.ToString("#,##0");

							newrow.Cells[9].Value = video.ChangeLikes.ToString("#,##0");
							newrow.Cells[9].Tag = video.ChangeLikes;
							styles = AppGlobals.GetStyles(video.ChangeLikesDiff);
							newrow.Cells[9].Style.Font = styles.font;
							newrow.Cells[9].Style.ForeColor = styles.color;
							newrow.Cells[9].ToolTipText = "Today;s Likes : " + video.ChangeLikes.ToString("#,##0");

							newrow.Cells[10].Value = video.CommentCount.ToString("#,##0");
							newrow.Cells[10].Tag = video.CommentCount;
							newrow.Cells[10].ToolTipText = "Comments : " + video.CommentCount.ToString("#,##0");

							styles = AppGlobals.GetStyles(video.ChangeCommentsDiff);
							newrow.Cells[11].Style.Font = styles.font;
							newrow.Cells[11].Style.ForeColor = styles.color;
							newrow.Cells[11].Value = video.ChangeComments.ToString("#,##0");
							newrow.Cells[11].Tag = video.ChangeComments;
							newrow.Cells[11].ToolTipText = "Today's Comments : " + video.ChangeComments.ToString("#,##0");
						}
						else
						{
							newrow.Cells[0].Value = video.ID;
							newrow.Cells[2].Value = video.VideoID;
							newrow.Cells[2].Tag = video.VideoID;
							newrow.Cells[2].ToolTipText = "Video ID: " + video.VideoID;
							newrow.Cells[3].Value = video.ChannelTitle;
							newrow.Cells[3].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
							newrow.Cells[3].Tag = video.ChannelTitle;
							newrow.Cells[3].ToolTipText = "Channel Title: " + video.ChannelTitle;
							newrow.Cells[4].Value = video.Title;
							newrow.Cells[4].Tag = video.Title;
							newrow.Cells[4].ToolTipText = "Title: " + video.Title;
							newrow.Cells[4].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
							newrow.Cells[5].Value = video.PublishAt;
							newrow.Cells[5].Tag = video.PublishAt;
							newrow.Cells[5].ToolTipText = "Add on: " + video.PublishAt.ToString();
							newrow.Cells[6].Value = video.ViewCount.ToString("#,##0");
							newrow.Cells[6].Tag = video.ViewCount;
							newrow.Cells[6].ToolTipText = "Views : " + video.ViewCount.ToString("#,##0");

							var styles = AppGlobals.GetStyles(video.ChangeViewsDiff);
							newrow.Cells[7].Style.Font = styles.font;
							newrow.Cells[7].Style.ForeColor = styles.color;
							newrow.Cells[7].Value = video.ChangeViews.ToString("#,##0");
							newrow.Cells[7].Tag = video.ChangeViews;
							newrow.Cells[7].ToolTipText = "Today's Views : " + video.ChangeViews.ToString("#,##0");

							newrow.Cells[8].Value = video.NumLikes.ToString("#,##0");
							newrow.Cells[8].Tag = video.NumLikes;
							newrow.Cells[8].ToolTipText = "Likes : " + video.NumLikes.ToString("#,##0");
							styles = AppGlobals.GetStyles(video.ChangeLikesDiff);
							newrow.Cells[9].Style.Font = styles.font;
							newrow.Cells[9].Style.ForeColor = styles.color;
							newrow.Cells[9].Value = video.ChangeLikes.ToString("#,##0");
							newrow.Cells[9].Tag = video.ChangeLikes;
							newrow.Cells[9].ToolTipText = "Today;s Likes : " + video.ChangeLikes.ToString("#,##0");

							newrow.Cells[10].Value = video.CommentCount.ToString("#,##0");
							newrow.Cells[10].Tag = video.CommentCount;
							newrow.Cells[10].ToolTipText = "Comments : " + video.CommentCount.ToString("#,##0");
							styles = AppGlobals.GetStyles(video.ChangeCommentsDiff);
							newrow.Cells[11].Style.Font = styles.font;
							newrow.Cells[11].Style.ForeColor = styles.color;
							newrow.Cells[11].Value = video.ChangeComments.ToString("#,##0");
							newrow.Cells[11].Tag = video.ChangeComments;
							newrow.Cells[11].ToolTipText = "Today's Comments : " + video.ChangeComments.ToString("#,##0");
						}
						// Rows[row] before the Add is always the new-row entry, because that entry
						// sits after every added row. Incrementing row keeps the index pointing at
						// it.
						row++;
						ComVideoGrid.Rows.Add(newrow);
					}
				}
			}
			else
			{

				// Runs once. It builds a single placeholder row with the same text in every
				// column.
				for (var index = 0; index < 1; index++)
				{
					var newrow = (DataGridViewRow)ComVideoGrid.Rows[index].Clone();
					for (var j = 0; j < ComVideoGrid.ColumnCount; j++)
					{
						newrow.Cells[j].Value = "No videos found";
					}

					ComVideoGrid.Rows.Add(newrow);
				}
			}

			ComVideoGrid.Columns[3].Width = 200;
			ComVideoGrid.Columns[4].Width = 200;
			// Turning this off drops the new-row entry that was needed only as a clone template.
			ComVideoGrid.AllowUserToAddRows = false;
			ComVideoGrid.ClearSelection();
			// Reselects the remembered row. If that index is past the end, it is clamped to the
			// last row and stored back; for example, 3 rows with _lastVideoindex 5 selects row 2.
			if (ComVideoGrid.Rows.Count > _lastVideoindex)
			{
				ComVideoGrid.Rows[_lastVideoindex].Selected = true;
				return;
			}
			else
			{
				_lastVideoindex = ComVideoGrid.Rows.Count - 1;
				ComVideoGrid.Rows[_lastVideoindex].Selected = true;
			}

		}
		/// <summary>
		/// Draws one metric over time for a video and its competitors. Chart rows for parentid are
		/// fetched and sorted by date. A row whose VideoID equals videoid belongs to the user's
		/// series, named Title plus " (You)" and drawn red. A row whose parentid equals the video
		/// id is a competitor, drawn blue. Channel is "All" or one competitor title used as a
		/// filter. Each row adds one point of ChangeViews, ChangeLikes or ChangeComments, chosen by
		/// channeltype.
		/// </summary>
		private void BindVideoChartData(Chart chartChannelView, VideoManager.VideoType channeltype, int videoid, int parentid, string Channel, int days)
		{

			chartChannelView.Series.Clear();
			panel4.Controls.Add(this.cmbVideoView);
			var SeriesCount = 0;
			List<string> lstseries = new List<string>();
			// A one-day range is widened to two, so the fetch asks for at least two days (1
			// becomes 2; 7 stays 7).
			if (days == 1)
			{
				days = days + 1;
			}
			var keywordrank =
			Seldatix.VideoManager.GetVideosTabChart(parentid, days, true).OrderBy(x => x.Date).ToList();
			SeriesCount = keywordrank.Count;
			// The callers in this file pass the same id as videoid and parentid, so competitor
			// rows match both the parentid check used to create series and the check used to add
			// points.
			if (SeriesCount > 0 && videoid > 0 && parentid > 0)
			{
				for (var i = 0; i < keywordrank.Count; i++)
				{
					if (keywordrank[i].VideoID == videoid)
					{
						// lstseries mirrors the series names already added, so a title that
						// appears on many dated rows gets only one series.
						if (!lstseries.Exists(x => x == keywordrank[i].Title + " (You)"))
						{
							chartChannelView.Series.Add(keywordrank[i].Title + " (You)");
							lstseries.Add(keywordrank[i].Title + " (You)");
						}
					}
					if (keywordrank[i].parentid == parentid)
					{
						if (keywordrank[i].Title == Channel)
						{

							if (!lstseries.Exists(x => x == keywordrank[i].Title))
							{
								chartChannelView.Series.Add(keywordrank[i].Title);
								lstseries.Add(keywordrank[i].Title);
							}
						}
						else if (Channel == "All")
						{
							if (!lstseries.Exists(x => x == keywordrank[i].Title))
							{
								chartChannelView.Series.Add(keywordrank[i].Title);
								lstseries.Add(keywordrank[i].Title);
							}
						}
					}

					// Points are added after the series-creation checks in the same iteration, so
					// the series for this row's title has been created just above.
					if (keywordrank[i].VideoID == videoid)
					{
						if (channeltype == VideoManager.VideoType.Views)
						{
							ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[i].Title + " (You)", Color.FromArgb(255, 29, 35), "Views", keywordrank[i].Date.ToOADate(), keywordrank[i].ChangeViews, 2, SeriesCount, Channel, true);
						}
						else if (channeltype == VideoManager.VideoType.Likes)
						{
							ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[i].Title + " (You)", Color.FromArgb(255, 29, 35), "Likes", keywordrank[i].Date.Date.ToOADate(), keywordrank[i].ChangeLikes, 2, SeriesCount, Channel, true);
						}
						else if (channeltype == VideoManager.VideoType.Comments)
						{
							ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[i].Title + " (You)", Color.FromArgb(255, 29, 35), "Comments", keywordrank[i].Date.ToOADate(), keywordrank[i].ChangeComments, 2, SeriesCount, Channel, true);
						}
					}

					// Competitor points skip a row when Channel is neither "All" nor this row's
					// title, which leaves only the chosen competitor on the chart.
					if (keywordrank[i].parentid == videoid)
					{
						if (Channel == "All")
						{
							if (channeltype == VideoManager.VideoType.Views)
							{
								ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[i].Title, Color.FromArgb(25, 123, 206), "Views", keywordrank[i].Date.ToOADate(), keywordrank[i].ChangeViews, 1, SeriesCount, Channel, false);
							}
							else if (channeltype == VideoManager.VideoType.Likes)
							{
								ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[i].Title, Color.FromArgb(25, 123, 206), "Likes", keywordrank[i].Date.ToOADate(), keywordrank[i].ChangeLikes, 1, SeriesCount, Channel, false);
							}
							else if (channeltype == VideoManager.VideoType.Comments)
							{
								ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[i].Title, Color.FromArgb(25, 123, 206), "Comments", keywordrank[i].Date.ToOADate(), keywordrank[i].ChangeComments, 1, SeriesCount, Channel, false);
							}
						}
						else if (keywordrank[i].Title == Channel)
						{
							if (channeltype == VideoManager.VideoType.Views)
							{
								ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[i].Title, Color.FromArgb(25, 123, 206), "Views", keywordrank[i].Date.ToOADate(), keywordrank[i].ChangeViews, 1, SeriesCount, Channel, false);
							}
							else if (channeltype == VideoManager.VideoType.Likes)
							{
								ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[i].Title, Color.FromArgb(25, 123, 206), "Likes", keywordrank[i].Date.Date.ToOADate(), keywordrank[i].ChangeLikes, 1, SeriesCount, Channel, false);
							}
							else if (channeltype == VideoManager.VideoType.Comments)
							{
								ChartHandler.CreateChartSrieas(chartChannelView, keywordrank[i].Title, Color.FromArgb(25, 123, 206), "Comments", keywordrank[i].Date.ToOADate(), keywordrank[i].ChangeComments, 1, SeriesCount, Channel, false);
							}
						}
					}
				}
			}
			else
			{
				// When there is no data or an id is 0, a single red series named "Data not Found"
				// gets one fixed point, so the chart is not left blank.
				var chkseries = new Series();
				chkseries.Name = "Data not Found";
				chartChannelView.Series.Add(chkseries);
				ChartHandler.CreateChartSrieas(chartChannelView, chkseries.Name, Color.FromArgb(239, 63, 32), chkseries.Name, 0, 10, 5, 1, chkseries.Name, false);

			}


		}

		/// <summary>
		/// Takes the parent video and the competitor filter from the combos and draws the chart for
		/// whichever chart tab is selected. A competitor entry's text is cut just before the space
		/// that precedes its last "(". For example, "My Clip (Channel)" becomes "My Clip", which
		/// matches the Title compared in BindVideoChartData. The day range comes from that tab's
		/// own range combo.
		/// </summary>
		private void setVideoChart()
		{
			var VideoID = Convert.ToInt32(cmbvideoList.SelectedValue);
			var Channel = cmbCompetitorVideoList.Text.ToString();
			if (Channel != "All" && Channel != "No Video found")
			{
				Channel = Channel.Substring(0, Channel.LastIndexOf("(") - 1);
			}
			if (TabChartVideo.SelectedTab == TabChartVideo.TabPages["tbvideoview"])
			{
				BindVideoChartData(chartVideoView, Seldatix.VideoManager.VideoType.Views, VideoID, VideoID, Channel, AppGlobals.SetToDaysForChannel(cmbVideoView.Text.ToString()));

			}
			else if (TabChartVideo.SelectedTab == TabChartVideo.TabPages["tbvideolike"])
			{
				BindVideoChartData(chartVideoLike, Seldatix.VideoManager.VideoType.Likes, VideoID, VideoID, Channel, AppGlobals.SetToDaysForChannel(cmbVideoLike.Text.ToString()));
			}
			else if (TabChartVideo.SelectedTab == TabChartVideo.TabPages["tbvideocomment"])
			{
				BindVideoChartData(chartvideoComment, Seldatix.VideoManager.VideoType.Comments, VideoID, VideoID, Channel, AppGlobals.SetToDaysForChannel(cmbVideoComment.Text.ToString()));

			}
		}

		/// <summary>
		/// Opens AddVideo in video-tab mode and refreshes only on OK.
		/// </summary>
		private void btnAddVideo_Click(object sender, EventArgs e)
		{
			AppGlobals.AddVideo = new AddVideo(AddVideo.Work.AddVideoTab);
			if (AppGlobals.AddVideo.ShowDialog(this) == DialogResult.OK)
			{
				RefreshData();
			}
		}
		/// <summary>
		/// Adds a competitor under the selected parent video. A null selection does nothing, and a
		/// non-positive id shows a message instead.
		/// </summary>
		private void btnAddComVideo_Click(object sender, EventArgs e)
		{
			if (cmbvideoList.SelectedValue != null)
			{
				var ParentID = Convert.ToInt32(cmbvideoList.SelectedValue);
				if (ParentID > 0)
				{
					AppGlobals.AddVideo = new AddVideo(AddVideo.Work.AddVideoTabCom, ParentID, 0);
					AppGlobals.AddVideo.SetText("Add Competitor's Video", "Add your Competitor's Video URL");
					if (AppGlobals.AddVideo.ShowDialog(this) == DialogResult.OK)
					{
						RefreshData();
					}
				}
				else
				{
					MessageBox.Show("Please select atleast one video for comparison", "Video not Added", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}

		}
		/// <summary>
		/// Removes the selected competitor, after confirmation, with the same
		/// DeleteParentTabChildVideo call that removes a parent video.
		/// </summary>
		private void btnDeleteCompVideo_Click(object sender, EventArgs e)
		{
			var video = Convert.ToInt32(cmbCompetitorVideoList.SelectedValue);
			if (video > 0)
			{
				if (MessageBox.Show(string.Format("Remove ({0}) video from this project.\n Are you sure you want to proceed?", cmbCompetitorVideoList.Text), "Removal Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Seldatix.VideoManager.DeleteParentTabChildVideo(video);
					RefreshData();
				}
			}
		}
		/// <summary>
		/// Removes the selected parent video after confirmation. A zero id, which includes the "No
		/// Video found" state, shows the empty-project message instead.
		/// </summary>
		private void btnDeleteVideo_Click(object sender, EventArgs e)
		{
			var video = Convert.ToInt32(cmbvideoList.SelectedValue);
			if (video > 0)
			{
				if (MessageBox.Show(string.Format("Remove ({0}) video from this project.\n Are you sure you want to proceed?", cmbvideoList.Text), "Removal Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Seldatix.VideoManager.DeleteParentTabChildVideo(video);
					RefreshData();
				}
			}
			else
			{
				MessageBox.Show("You have not added any videos in this project.", "No Videos Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

		}
		#endregion

	}
}
