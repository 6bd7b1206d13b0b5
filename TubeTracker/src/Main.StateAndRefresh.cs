using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Seldatix;

namespace TubeTracker
{
    public partial class Main : Form
    {
        /// <summary>
        /// The rows and combo entries chosen last, kept across rebinding.
        /// </summary>
        private int _lastindex;
        private int _lastKeywordComindex;
        private int _lastVideoindex;
        private int _lastVideoComboindex;
        private int _lastParentVideoComboindex;
        private int _lastChannelindex;
        private int _lastChannelComboindex;

        /// <summary>
        /// Closing the window ends the program unless the project is only being closed.
        /// </summary>
        private bool _Isclose = true;

        public Main()
        {
            InitializeComponent();
            // The window size kept by SaveUserSetting, as "width,height".
            string[] size = (MRU.GetAllTag("/settings/windowsize") ?? "").Split(',');
            if (size.Length == 2)
            {
                Size = new System.Drawing.Size(Convert.ToInt32(size[0]), Convert.ToInt32(size[1]));
            }
        }

        private void Main_Load(object sender, EventArgs e)
        {
            AppGlobals.dctregion = RegionManager.GetRegionCollectionByAccount(AppGlobals.Account.Id);
            AppGlobals.dctChangeregion = AccountManager.GetChangeRegion(AppGlobals.Account.Id);
            RefreshData();
            // The daily refresh: every pass of Task; each only takes what was not checked today.
            RefreshDataFromYoutube(Task.Runer.Channel, Task.Runer.Video, Task.Runer.VideoVideoTab, Task.Runer.Keyword, Task.Runer.KeywodUpdateWitRegions);
        }

        /// <summary>
        /// The passes asked for since the last tick. Task.RunAll keeps one pending action, so the
        /// passes a button asks for one after another go to it together.
        /// </summary>
        private readonly List<Task.Runer> _runers = new List<Task.Runer>();

        public void RefreshDataFromYoutube(params Task.Runer[] runer)
        {
            _runers.AddRange(runer.Except(_runers));
            TimerEnabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            Task.RunAll(_runers.ToList());
            _runers.Clear();
        }

        public bool TimerEnabled
        {
            get { return timer1.Enabled; }
            set { BeginInvoke(new MethodInvoker(() => timer1.Enabled = value)); }
        }

        /// <summary>
        /// Rebinds your keywords and the competitor tab on show.
        /// </summary>
        public void RefreshData()
        {
            BindKeywordGrid();
            tabControl1_SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Your keywords in the left panel, or one placeholder row "No Keywords found".
        /// </summary>
        private void BindKeywordGrid()
        {
            KeywordGrid.Rows.Clear();
            foreach (KeywordManager.Keyword keyword in KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, int.MaxValue))
            {
                VideoManager.Video video = VideoManager.GetVideo(keyword.VideoID);
                KeywordGrid.Rows.Add(keyword.ID, keyword.Name, video.VideoID, video.Title, keyword.KeyWordRank.YTRank, keyword.KeyWordRank.GORank, video.ViewCount.ToString("#,##0"));
            }
            if (KeywordGrid.Rows.Count == 0)
            {
                KeywordGrid.Rows.Add(Enumerable.Repeat("No Keywords found", KeywordGrid.ColumnCount).ToArray());
            }
        }

        private void BindKeywordCompetitorTab()
        {
            ComboBoxHandler.BindkeywordCombo(cmbKeywordtext, _lastindex);
            ComboBoxHandler.BindRegionCombo(cmbKeywordRegion, false);
            int keywordid = Convert.ToInt32(cmbKeywordtext.SelectedValue);
            BindCombo(keywordid);
            LoadKeyWordCompetitorGrid(KeywordManager.Owner.Self, keywordid, keywordid);
            setKeywordChart(Convert.ToInt32(cmbKeywordVideo.SelectedValue));
            BindComKeywordPanels();
        }

        /// <summary>
        /// The keyword's own video and the competitor videos under it.
        /// </summary>
        private void BindCombo(int keywordid)
        {
            int videoid = KeywordManager.GetKeyword(KeywordManager.KeyowrdBY.ID, keywordid).VideoID;
            ComboBoxHandler.BindkeywordVideoCombo(cmbKeywordVideo, 0, videoid, VideoManager.Owner.Yours, cmbKeywordtext, cmbKeywordtext.SelectedIndex);
            ComboBoxHandler.BindkeywordVideoCombo(cmbKeywordComVideoURL, videoid, 0, VideoManager.Owner.Competitor, cmbKeywordtext, cmbKeywordtext.SelectedIndex);
        }

        /// <summary>
        /// Shows the selected row of the grid in the panel, one "column: value" line each.
        /// </summary>
        private void BindKeywordDataPanel(Panel panel, DataGridView grid)
        {
            panel.Controls.Clear();
            if (grid.SelectedRows.Count == 0)
            {
                return;
            }
            var text = new StringBuilder();
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Visible)
                {
                    text.AppendLine(column.HeaderText + ": " + grid.SelectedRows[0].Cells[column.Index].Value);
                }
            }
            panel.Controls.Add(new Label { Text = text.ToString(), Dock = DockStyle.Fill, ForeColor = System.Drawing.Color.White });
        }

        private void ForceUpdateKeyword(int keywordid)
        {
            new Thread(Task.UpdateKeyword).Start(keywordid);
        }

        private void ForceUpdateVideoTab(int videoid)
        {
            new Thread(Task.UpdateVideoTab).Start(videoid);
        }

        private void ForceUpdateChannel(int channelid)
        {
            new Thread(Task.UpdateChannel).Start(channelid);
        }

        /// <summary>
        /// The video's place in the Google results for the keyword, read by a BrowserWindow on the
        /// window's thread.
        /// </summary>
        public int ShowBowser(string name, string videoid)
        {
            if (InvokeRequired)
            {
                return (int)Invoke(new Func<int>(() => ShowBowser(name, videoid)));
            }
            BrowserWindow browser = new BrowserWindow(name, videoid);
            browser.Show();
            int rank = browser.GetRating();
            browser.Close();
            return rank;
        }

        /// <summary>
        /// Shows a pass's progress in the status strip; when the last item is done the views are
        /// rebound. 0 of 0 means nothing was left to do.
        /// </summary>
        public void Changeprogress(int i, int total, string name, string status)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => Changeprogress(i, total, name, status)));
                return;
            }
            toolStripProgressBar1.Style = ProgressBarStyle.Blocks;
            toolStripProgressBar1.Maximum = Math.Max(total, 1);
            toolStripProgressBar1.Value = Math.Min(i, toolStripProgressBar1.Maximum);
            toolStripStatusLabel1.Text = status;
            toolStripStatusLabel2.Text = name;
            toolStripStatusLabel3.Text = total > 0 ? i + " / " + total : "";
            if (total > 0 && i >= total)
            {
                toolStripStatusLabel1.Text = "Completed";
                RefreshData();
            }
        }

        /// <summary>
        /// Task queued its passes; their progress comes through Changeprogress.
        /// </summary>
        public void ProgressCompleted()
        {
            toolStripProgressBar1.Style = ProgressBarStyle.Blocks;
        }

        private void SaveUserSetting()
        {
            if (WindowState == FormWindowState.Normal)
            {
                MRU.AddToNode("/settings/windowsize", Width + "," + Height);
            }
        }
    }
}
