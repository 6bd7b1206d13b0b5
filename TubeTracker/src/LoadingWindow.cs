/*
 * Shows a borderless progress window and, depending on the LoadingType given to the constructor,
 * starts one background search when the form loads: suggested keywords, adding a keyword with its
 * Google, YouTube and regional ranks, related channels from the YouTube Data API, or related
 * videos. Worker code reports progress through SetText on the window held in
 * AppGlobals.LoadingWindow. It ends by calling one of the completion methods, which re-post
 * themselves to the UI thread with BeginInvoke, hide this form and open the matching results
 * dialog. GoogleKeywordThread holds the current worker and thisLock makes worker bodies in one
 * window run one at a time. FormClosed clears the global reference, after which late SetText calls
 * do nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RestSharp;
using System.Threading;
using Seldatix;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using TubeTracker.Properties;

namespace TubeTracker
{
    public partial class LoadingWindow : Form
    {
        /// <summary>
        /// The single worker for whichever search is running, whatever its type;
        /// StopsuggestkeywordThread and LoadRelatedChannel abort it while it is alive.
        /// </summary>
        public Thread GoogleKeywordThread;

        /// <summary>
        /// Channel ids found by LoadChannelIdList on the UI thread before the related-channel
        /// worker starts and reads them.
        /// </summary>
        List<string> _chanelId = new List<string>();

        /// <summary>
        /// Chooses which branch of LoadingWindow_Load runs; LoadingWindow_Load handles
        /// SuggestedKeyword, SuggestedKeywordWithoutWindow, AddKeyword, SuggestedChannel and
        /// SuggestedVideo.
        /// </summary>
        public enum LoadingType
        {
            SuggestedKeyword = 0,
            AddKeyword = 1,
            SuggestedChannel = 2,
            SuggestedKeywordWithoutWindow = 3,
            AddKeywordByCompetiror = 4,
            SuggestedVideo = 5
        };

        /// <summary>
        /// Filled by the channel worker and read by ThreadCompeleteChannel on the UI thread after
        /// the worker's loop ends.
        /// </summary>
        private List<RelatedChannelManager.Channel> _RelatedChannels;
        private List<VideoManager.Video> _RelatedVideo;
        /// <summary>
        /// Passed to Youtuber.GetRelatedVideos, to VideoManager.IsVideoTabExist through each item,
        /// and to the VideoDetails dialog.
        /// </summary>
        private int _parentvideoid;
        private LoadingType _type;

        private string _videoid = "";

        /// <summary>
        /// Held for the whole body of most workers, so a second worker started in the same window
        /// waits until the first one finishes.
        /// </summary>
        private object thisLock = new object();

        /// <summary>
        /// With this constructor _type keeps its default SuggestedKeyword and keyw stays empty, so
        /// Load starts no thread.
        /// </summary>
        public LoadingWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keyword for the suggested-keyword types; when it is empty those branches start nothing.
        /// </summary>
        private string keyw = "";
        public LoadingWindow(LoadingType type, string key = "")
        {
            InitializeComponent();
            _type = type;
            keyw = key;
        }

        /// <summary>
        /// The form has no border or caption, so Escape and the stop image are the only ways for
        /// the user to close it. Both stop the worker first.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                StopsuggestkeywordThread();
                Close();
                // Returning true marks Escape as handled so the key goes no further.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Used for SuggestedVideo, which needs the video id and the id of its parent record.
        /// </summary>
        public LoadingWindow(LoadingType type, string videoid, int parentID)
        {
            InitializeComponent();
            _type = type;
            _videoid = videoid;
            _parentvideoid = parentID;
        }

        #region Form Operation

        /// <summary>
        /// Loading window is in visible state.
        /// this handler method will start the suggested keyword serach
        /// for selected keyword
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void LoadingWindow_Load(object sender, EventArgs e)
        {
            // _type matches only one of these independent checks, so at most one worker is created
            // per load.
            if (_type == LoadingType.SuggestedKeyword)
            {
                if (!string.IsNullOrEmpty(keyw))
                {
                    GoogleKeywordThread = new Thread(() =>
                    {
                        // GetClueWords runs on the worker; ThreadProcUnsafe then carries the list
                        // over to the UI thread.
                        ThreadProcUnsafe(Google.GetClueWords(keyw));
                    });
                    GoogleKeywordThread.Start();
                }
            }
            if (_type == LoadingType.SuggestedKeywordWithoutWindow)
            {
                if (!string.IsNullOrEmpty(keyw))
                {
                    GoogleKeywordThread = new Thread(() =>
                    {
                        lock (thisLock)
                        {
                            ThreadProcUnsafe(Google.GetClueWords(keyw));
                        }
                    });
                    GoogleKeywordThread.Start();
                }
            }
            if (_type == LoadingType.AddKeyword)
            {
                GoogleKeywordThread = new Thread(() =>
                {
                    lock (thisLock)
                    {
                        KeywordManager.Keyword keyword = new KeywordManager.Keyword();
                        // The keyword, video URL and video id come from fields of the AddKeyword
                        // form held in AppGlobals.
                        keyword.Name = AppGlobals.AddKeyword._lkeyword;
                        AppGlobals.LoadingWindow.SetText("Searching " + keyword.Name + "...");

                        string videoURL = AppGlobals.AddKeyword._lVideoURL;
                        keyword.VideoID = AppGlobals.AddKeyword._Videoid;
                        // Blocks this worker until the UI thread has opened the browser window and
                        // read its rating.
                        int googleRank = ShowBowser(keyword.Name, videoURL);

                        AppGlobals.LoadingWindow.SetText("Searching Google Rank (" + googleRank.ToString() + ")...");

                        keyword.Owner = KeywordManager.Owner.Self;
                        keyword.ParentID = 0;

                        // The returned keyword replaces the local one, and its ID is then used for
                        // the last-check update and as the rank's KeywordID.
                        keyword = KeywordManager.InsertKeyword(keyword);
                        KeywordManager.UpdateLastCheckOn(keyword.ID);
                        keyword.KeyWordRank = new KeywordManager.KeywordRank();

                        // The first YouTube rank is taken for region "US"; the per-region ranks
                        // follow below.
                        keyword.KeyWordRank.YTRank = Youtuber.GetRank(videoURL, keyword.Name, "US", " ");
                        keyword.KeyWordRank.KeywordID = keyword.ID;

                        AppGlobals.LoadingWindow.SetText("Searching Youtube Rank (" + keyword.KeyWordRank.YTRank.ToString() + ")...");

                        keyword.KeyWordRank.GORank = googleRank;
                        // The stored rank comes back with the ID that links each region rank below
                        // to it.
                        keyword.KeyWordRank = KeywordManager.InsertKeywordRank(keyword.KeyWordRank);

                        // Region ranks are stored and ThreadComplete is called only for a positive
                        // keyword ID.
                        if (keyword.ID > 0)
                        {
                            // One YouTube lookup and one stored row for each region; with three
                            // regions in dctregion that makes three GetRank calls and three
                            // InsertKeywordRegion calls.
                            foreach (var o in AppGlobals.dctregion.Values)
                            {
                                KeywordManager.RegionRank _rkeyword = new KeywordManager.RegionRank();
                                _rkeyword.KeywordRankID = keyword.KeyWordRank.ID;
                                _rkeyword.Rank = Youtuber.GetRank(videoURL, keyword.Name, o.RegionCode, "");

                                AppGlobals.LoadingWindow.SetText("Searching " + o.DisplayName + "Rank (" + _rkeyword.Rank.ToString() + ")...");

                                _rkeyword.RegionID = o.RegionID;
                                KeywordManager.InsertKeywordRegion(_rkeyword);
                            }
                            ThreadComplete();
                        }
                    }
                });
                GoogleKeywordThread.Start();
            }
            // The topic and id lookups run on the UI thread inside Load; only the per-channel
            // detail requests run on the worker.
            if (_type == LoadingType.SuggestedChannel)
            {
                // The channel's topic text becomes the search query for LoadChannelIdList and is
                // passed on to LoadRelatedChannel.
                string chTopic = LoadChannelType(AppGlobals.SuggestCompetitor.ChannelURL);
                LoadChannelIdList(AppGlobals.SuggestCompetitor.ChannelURL, AppGlobals.SuggestCompetitor.Total, chTopic);
                LoadRelatedChannel(AppGlobals.SuggestCompetitor.ChannelURL, AppGlobals.SuggestCompetitor.Total, chTopic);
            }
            if (_type == LoadingType.SuggestedVideo)
            {
                // A fresh list each load, so videos from an earlier run are not shown again.
                _RelatedVideo = new List<VideoManager.Video>();
                GoogleKeywordThread = new Thread(() =>
                {
                    lock (thisLock)
                    {
                        SetText("Search for : https://www.youtube.com/watch?v=" + _videoid);
                        foreach (var item in Youtuber.GetRelatedVideos(_videoid, _parentvideoid))
                        {
                            // Only videos for which IsVideoTabExist returns 0 are offered to the
                            // user.
                            if (VideoManager.IsVideoTabExist(item.VideoID, item.ParentID) == 0)
                            {
                                _RelatedVideo.Add(item);
                            }
                        }

                        ThreadCompeleteVideo();
                    }
                });
                GoogleKeywordThread.Start();
            }
        }
        #endregion

        #region Youtub v2/3 API

        public string LoadChannelType(string channelURL)
        {
            string chTopic = "";
            var client = new RestClient(Globals.YT_BASE_URL + "channels");
            var request = new RestRequest();
            request.AddParameter("id", channelURL);
            request.AddParameter("key", Globals.APIKEY_YOUTUBE);
            request.AddParameter("part", "topicDetails");
            request.AddParameter("maxResults", 50);
            request.Method = Method.GET;

            try
            {
                var response = client.Execute(request);
                dynamic dynObj = JObject.Parse(response.Content);

                try
                {
                    foreach (var item in dynObj.items)
                    {
                        chTopic = item.topicDetails.topicCategories.ToString().Replace("https://en.wikipedia.org/wiki/", "").Replace("(", "").Replace(")", "").Replace("_", " ").Replace("\n", "").Replace("\r", "").Replace("\"", "").Replace(", ", "").Replace("[  ", "").Replace("]", "");
                    }
                }
                catch (Exception)
                {
                    // A dynamic member lookup that fails, such as an item without topicDetails,
                    // lands here; the topic built so far is still returned.
                    MessageBox.Show("Channel Categories isn't fund for this channel.");
                }
            }
            catch (Exception)
            {
            }

            // Stays empty when the request or the parse fails, since the outer catch swallows the
            // error.
            return chTopic;
        }

        /// <summary>
        /// Runs one YouTube search for channels matching the topic, at most 50 per page, and
        /// returns the raw JSON; passing a token fetches the page after it.
        /// </summary>
        public string GetChannelId(string chTopic, string nextPageToken)
        {
            var client = new RestClient(Globals.YT_BASE_URL + "search");
            var request = new RestRequest();
            request.AddParameter("key", Globals.APIKEY_YOUTUBE);
            request.AddParameter("part", "snippet");
            request.AddParameter("maxResults", 50);
            request.AddParameter("type", "channel");
            request.AddParameter("q", chTopic);
            if (!string.IsNullOrEmpty(nextPageToken))
                request.AddParameter("pageToken", nextPageToken);
            var response = client.Execute(request);

            // A failed request reads as a page with no channels.
            return string.IsNullOrEmpty(response.Content) ? "{}" : response.Content;
        }

        /// <summary>
        /// Collects channel ids page by page until limit ids are gathered or there is no further
        /// page. With limit 120: the first page gives 50, the second 50, and the third 20 before
        /// the inner break, so _id reaches 120 and the loop ends.
        /// </summary>
        public void LoadChannelIdList(string channelURL, int limit, string chTopic)
        {
            dynamic re = JObject.Parse(GetChannelId(chTopic, ""));
            int _id = 0;

            while (_id < limit)
            {
                // A failed request gives "{}", which has no items and no nextPageToken, so the
                // check below ends the loop.
                if (re != null && re.items != null && re.items.Count > 0)
                {
                    foreach (var item in re.items)
                    {
                        if (_id >= limit)
                        {
                            break;
                        }
                        _id++;

                        string _chanelVideoId = item.id.channelId.ToString();
                        _chanelId.Add(_chanelVideoId);
                    }
                }
                // Without this break a page lacking a token would be parsed again forever.
                if (_id < limit && re.nextPageToken != null)
                {
                    re = JObject.Parse(GetChannelId(chTopic, re.nextPageToken.ToString()));
                }
                else
                {
                    break;
                }
            }
        }

        public void LoadRelatedChannel(string channelURL, int limit, string chTopic)
        {
            if (limit > 500) { limit = 500; }

            _RelatedChannels = new List<RelatedChannelManager.Channel>();
            // Aborts any worker still running before the field is replaced, so only one worker
            // stays tied to this window.
            if (GoogleKeywordThread != null)
            {
                if (GoogleKeywordThread.IsAlive)
                {
                    try
                    {
                        GoogleKeywordThread.Abort();
                    }
                    catch (Exception ex) { }
                }
            }

            GoogleKeywordThread = new Thread(() =>
            {
                lock (thisLock)
                {
                    // One channels request per collected id, asking for snippet and statistics.
                    foreach (var _cId in _chanelId)
                    {
                        var client = new RestClient(Globals.YT_BASE_URL + "channels");
                        var request = new RestRequest();
                        request.AddParameter("id", _cId);
                        request.AddParameter("key", Globals.APIKEY_YOUTUBE);
                        request.AddParameter("part", "snippet,statistics");
                        request.AddParameter("maxResults", 50);
                        request.Method = Method.GET;

                        try
                        {
                            var response = client.Execute(request);
                            dynamic dynObj = JObject.Parse(response.Content);

                            if (dynObj != null && dynObj.items != null && dynObj.items.Count > 0)
                            {
                                foreach (var item in dynObj.items)
                                {
                                    RelatedChannelManager.Channel objNewChannel = new RelatedChannelManager.Channel();
                                    AppGlobals.LoadingWindow.SetText(item.snippet.title.ToString());
                                    objNewChannel.Title = item.snippet.title.ToString();

                                    // URL holds the channel id, not a web address.
                                    objNewChannel.URL = _cId;
                                    // If a view or video count is missing or not a number, the
                                    // parse throws, the outer catch skips the channel, and the
                                    // loop goes on to the next id.
                                    objNewChannel.ViewCount = long.Parse(item.statistics.viewCount.ToString());
                                    objNewChannel.TotalYoutubeVideos = long.Parse(item.statistics.videoCount.ToString());
                                    try
                                    {
                                        // A subscriber count that is missing or fails to parse
                                        // becomes 0 instead of dropping the channel.
                                        objNewChannel.SubscriberCount = long.Parse(item.statistics.subscriberCount.ToString());
                                    }
                                    catch
                                    {
                                        objNewChannel.SubscriberCount = 0;
                                    }

                                    objNewChannel.PublishAt = Convert.ToDateTime(item.snippet.publishedAt);
                                    _RelatedChannels.Add(objNewChannel);
                                }
                            }
                            else
                            {
                                // An empty response shows this message for 1.5 seconds and then
                                // asks the window to close, which ends the search.
                                AppGlobals.LoadingWindow.SetText("Channel not found...");
                                Thread.Sleep(1500);
                                CloseWindow();
                                // Leaving the lambda here releases the lock and skips
                                // ThreadCompeleteChannel, so no results dialog opens.
                                return;
                            }
                        }
                        catch (Exception ex) { }
                    }
                }
                // Reached after the lock is released, once every id has been tried.
                AppGlobals.LoadingWindow.SetText("Completed...");
                ThreadCompeleteChannel();
            });
            GoogleKeywordThread.Start();
        }
        #endregion

        #region Stop, Close and Update Control Text
        /// <summary>
        /// After re;ated data thread completed, this will show confirmation window.
        /// </summary>
        private void ThreadCompeleteChannel()
        {
            // Called from the worker, this re-posts the same method to the UI thread and returns
            // at once; the UI work below then runs on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(ThreadCompeleteChannel));
            }
            else
            {
                // The loading form is hidden while the modal results dialog is open and closed
                // once that dialog returns.
                this.Hide();
                if (_RelatedChannels.Count > 0)
                {
                    AppGlobals.CompetitorDetails = new CompetingDetails(_RelatedChannels);
                    AppGlobals.CompetitorDetails.ShowDialog(this);
                }
                else
                {
                    MessageBox.Show("No more suggested competitors for this channel url or you have already added suggested competitors.", "Suggested Competitors not Found"
                        , MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                Close();
            }
        }

        /// <summary>
        /// After the search thred completes this method will send control towards
        /// Save window.
        /// </summary>
        private void ThreadCompeleteVideo()
        {
            // Ends by setting DialogResult rather than calling Close, which closes the window only
            // when it was shown with ShowDialog.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => ThreadCompeleteVideo()));
            }
            else
            {
                this.Hide();
                if (_RelatedVideo.Count > 0)
                {
                    AppGlobals.VideoDetails = new VideoDetails(_RelatedVideo, _parentvideoid);
                    AppGlobals.VideoDetails.ShowDialog(this);
                }
                else
                {
                    MessageBox.Show("No more suggested videos for this vidoeo url or you have already added suggested videos.", "Suggested Video not Found"
                        , MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }
        /// <summary>
        /// After the search thred completes this method will send control towards
        /// Save window.
        /// </summary>
        private void ThreadProcUnsafe(List<Google.GoogleKeyword> keylist)
        {
            // Marshals the keyword list to the UI thread; the details dialog is owned by the main
            // window, so it stays usable while this form is hidden.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => ThreadProcUnsafe(keylist)));
            }
            else
            {
                if (keylist.Count > 0)
                {
                    this.Hide();
                    AppGlobals.KeywordDetails = new KeywordDetails(keylist);
                    AppGlobals.KeywordDetails.ShowDialog(AppGlobals.Main);
                }
                else
                {
                    MessageBox.Show("No suggested keywords found. Try another keyword.",
                        "No Keywords Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // The window in the global reference is closed and the reference cleared, whether
                // keywords were found or not.
                if (AppGlobals.LoadingWindow != null)
                {
                    AppGlobals.LoadingWindow.CloseWindow();
                    AppGlobals.LoadingWindow = null;
                }
            }
        }

        /// <summary>
        /// After a keyword is added, closes the global loading window, hides this one and makes the
        /// main window reload its data.
        /// </summary>
        private void ThreadComplete()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => ThreadComplete()));
            }
            else
            {
                if (AppGlobals.LoadingWindow != null)
                {
                    AppGlobals.LoadingWindow.CloseWindow();
                    AppGlobals.LoadingWindow = null;
                }
                this.Hide();
                AppGlobals.Main.RefreshData();
            }
        }

        /// <summary>
        /// Updates the form caption and the status label, like "Now analyzing ... ".
        /// </summary>
        /// <param name="text">Text to update.</param>
        public void SetText(string text)
        {
            // Can be called from any thread; off the UI thread the update is posted with
            // BeginInvoke.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => SetText(text)));
            }
            else
            {
                // Once the window has closed and the global is cleared, late updates are dropped.
                if (AppGlobals.LoadingWindow != null)
                {
                    // Long text is cut to 40 characters; a 55-character channel title shows its
                    // first 40 characters, as "Now : <40 characters> ...".
                    if (text.Length > 40)
                    {
                        text = text.Substring(0, 40);
                    }
                    Text = "Now analyzing : " + text + " ...";
                    lblstatus.Text = "Now : " + text + " ...";
                }
            }
        }

        /// <summary>
        /// Aborts the worker only while it is alive, swallowing any abort error, and only in that
        /// case closes and clears the global loading window.
        /// </summary>
        public void StopsuggestkeywordThread()
        {
            if (GoogleKeywordThread != null)
            {
                if (GoogleKeywordThread.IsAlive)
                {
                    try
                    {
                        GoogleKeywordThread.Abort();
                    }
                    catch { }
                    if (AppGlobals.LoadingWindow != null)
                    {
                        AppGlobals.LoadingWindow.CloseWindow();
                        AppGlobals.LoadingWindow = null;
                    }
                }
            }
        }

        /// <summary>
        /// From the worker, EndInvoke waits for the posted call, so rank is set by the UI-thread
        /// call before it is returned. On the UI thread the browser window is shown and asked for a
        /// rating, and it is closed only when the rating is not -1.
        /// </summary>
        private int ShowBowser(string name, string url)
        {
            int rank = 0;
            if (this.InvokeRequired)
            {
                this.EndInvoke(this.BeginInvoke(new MethodInvoker(() => rank = ShowBowser(name, url))));
            }
            else
            {
                BrowserWindow ck = new BrowserWindow(name, url);
                ck.Show();
                rank = ck.GetRating();

                if (rank != -1)
                {
                    ck.Close();
                }
            }
            return rank;
        }
        /// <summary>
        /// This closes the CLoading Window
        /// </summary>
        public void CloseWindow()
        {
            // Callable from the worker or the UI thread; off the UI thread the Close is posted
            // instead of run directly.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => CloseWindow()));
            }
            else
            {
                Close();
            }
        }
        #endregion

        /// <summary>
        /// Clears the global reference so SetText stops updating and later checks see no active
        /// loading window.
        /// </summary>
        void LoadingWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            AppGlobals.LoadingWindow = null;
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The stop image aborts the worker before closing, so a search does not carry on after the
        /// window is gone.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            StopsuggestkeywordThread();
            CloseWindow();
        }
    }
}
