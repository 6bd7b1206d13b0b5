/*
 * Refreshes tracked data in the background: channel stats, stats for keyword videos and video-tab
 * videos, and keyword ranks on Google, YouTube worldwide and each region. RunAll builds one lambda
 * that queues a thread-pool work item for each selected kind, then starts a BackgroundWorker whose
 * DoWork (StartThread) runs that lambda and whose completion handler (ThreadCompleted) clears the
 * static state. The work items share lockobj1 around store writes and progress updates. Progress
 * is reported through AppGlobals.Main.Changeprogress, and a (0, 0, "", "") call signals that a
 * selected kind had nothing to process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Seldatix;

namespace TubeTracker.Models
{
    class InstanceTasks
    {
        /// <summary>
        /// Static, so only one run's worker and action are held at a time; a new RunAll call
        /// replaces them and ThreadCompleted sets both to null.
        /// </summary>
        private static BackgroundWorker BackgroundWorker;
        private static Action<String> Action;
        /// <summary>
        /// Shared by every queued work item so that store inserts and the progress calls inside the
        /// lock run one at a time across the channel, video, video-tab and keyword work.
        /// </summary>
        static Object lockobj1 = new Object();
        const int THREAD_POOL_SIZE = 1;
        /// <summary>
        /// RunAll tests the list with Contains, so the order of values and any duplicates in the
        /// list make no difference.
        /// </summary>
        public enum Runer
        {
            Keyword,
            Video,
            Channel,
            VideoVideoTab,
            KeywodUpdateWitRegions
        }

        /// <summary>
        /// The lambda built here captures the runer list and is only invoked later from StartThread
        /// on the worker thread; the work items it queues then run on pool threads.
        /// </summary>
        public static void RunAll(List<Runer> runer)
        {
            // Asks the pool for a cap of one worker and one I/O thread.
            ThreadPool.SetMaxThreads(InstanceTasks.THREAD_POOL_SIZE, InstanceTasks.THREAD_POOL_SIZE);

            BackgroundWorker = new BackgroundWorker();
            BackgroundWorker.WorkerReportsProgress = true;
            Action = (word) =>
            {

                // Each selected kind queues its own work item, in the order channel, video, video
                // tab, keyword.
                if (runer.Contains(Runer.Channel))
                {
                    ThreadPool.QueueUserWorkItem(y =>
                    {
                        List<ChannelManager.Channel> clist = ChannelManager.GetAllChannelCollection;
                        if (clist.Any())
                        {
                            lock (lockobj1)
                            {
                                // Removing before adding keeps exactly one subscription to
                                // ChannelManager.Progressbar, even when RunAll is called again and
                                // this runs once more.
                                ChannelManager.Progressbar -= ChannelManager_Progressbar;
                                ChannelManager.Progressbar += ChannelManager_Progressbar;
                                ChannelManager.InsertorUpdateChannel(clist, true, true);
                            }
                        }
                        else
                        {
                            AppGlobals.Main.Changeprogress(0, 0, "", "");
                        }
                    });
                }

                if (runer.Contains(Runer.Video))
                {
                    // The counters are local to this branch and captured by the work item; lcount
                    // starts at 1 so the first progress call already reports one finished video.
                    int lcount = 1;
                    int ltotal = 0;
                    ThreadPool.QueueUserWorkItem(y =>
                    {
                        List<VideoManager.Video> vlistall = VideoManager.GetAllKeywordVideoCollection;
                        if (vlistall.Any())
                        {
                            ltotal = vlistall.Count;
                            // Stats come back as a separate list, and each stored video is matched
                            // to it by ID below; stored videos with no match are skipped and do
                            // not advance lcount, so the count can stop short of ltotal.
                            List<VideoManager.Video> vlist = Youtuber.GetVideosStats(vlistall);
                            if (vlist != null && vlist.Count > 0)
                            {

                                foreach (VideoManager.Video tdata in vlistall)
                                {
                                    lock (lockobj1)
                                    {
                                        // SingleOrDefault throws if the fetched list holds the
                                        // same ID twice, whereas the video-tab branch uses
                                        // FirstOrDefault and takes the first match.
                                        VideoManager.Video tV = vlist.Where(x => x.ID == tdata.ID).SingleOrDefault();
                                        if (tV != null)
                                        {
                                            VideoManager.Video lv = VideoManager.GetLastVideo(tV.ID);
                                            // TotalDays above 1 means the last stored row is at
                                            // least two days old, so at least one whole day is
                                            // missing. A row from yesterday gives 1 and skips the
                                            // gap filling.
                                            if (DateTime.Now.Date.Subtract(lv.AddOn.Date).TotalDays > 1)
                                            {



                                                // The loop starts on the last stored day, which the
                                                // check below skips, and stops before today. For
                                                // example, if the last entry is on day 1 and today
                                                // is day 4, rows are added for days 2 and 3.
                                                // The fetched counts are kept aside, as the filled days overwrite tV.
                                                VideoManager.Video fetched = new VideoManager.Video { ViewCount = tV.ViewCount, NumLikes = tV.NumLikes, NumDislikes = tV.NumDislikes, AddOn = tV.AddOn };
                                                for (DateTime i = lv.AddOn; i < DateTime.Now.Date; i = i.AddDays(1))
                                                {
                                                    if (lv.AddOn != i)
                                                    {
                                                        // Each filled day takes whatever GetLastVideo
                                                        // returns at that moment and adds the
                                                        // CalculateDiffAverage result for the span from the
                                                        // last stored date to now, computed from the stored
                                                        // and fetched values; likes and dislikes below
                                                        // follow the same steps.
                                                        tV.ViewCount = VideoManager.GetLastVideo(tV.ID).ViewCount + (long)Globals.CalculateDiffAverage(new List<DateTime> { lv.AddOn, DateTime.Now }, new List<long> { lv.ViewCount, fetched.ViewCount });
                                                        tV.NumLikes = VideoManager.GetLastVideo(tV.ID).NumLikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lv.AddOn, DateTime.Now }, new List<long> { lv.NumLikes, fetched.NumLikes });
                                                        tV.NumDislikes = VideoManager.GetLastVideo(tV.ID).NumDislikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lv.AddOn, DateTime.Now }, new List<long> { lv.NumDislikes, fetched.NumDislikes });
                                                        tV.AddOn = i;
                                                        VideoManager.AddVideoStats(tV);
                                                    }
                                                }
                                                // Restoring the fetched values and date means the
                                                // row written after the gap filling holds the real
                                                // fetched stats, not the last filled day's estimate.
                                                tV.ViewCount = fetched.ViewCount;
                                                tV.NumLikes = fetched.NumLikes;
                                                tV.NumDislikes = fetched.NumDislikes;
                                                tV.AddOn = fetched.AddOn;

                                            }


                                            // Written for every matched video, whether or not days
                                            // were filled.
                                            VideoManager.AddVideoStats(tV);
                                            AppGlobals.Main.Changeprogress(lcount, ltotal, tV.Title, "Updating Videos............");
                                            lcount++;
                                            
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            AppGlobals.Main.Changeprogress(0, 0, "", "");
                        }
                    });
                }

                if (runer.Contains(Runer.VideoVideoTab))
                {
                    int lcount = 1;
                    int ltotal = 0;
                    ThreadPool.QueueUserWorkItem(y =>
                    {
                        // Same steps as the video branch, but reading and writing the video-tab
                        // collection through GetLastVideoTab and AddVideoTabStats.
                        List<VideoManager.Video> vlistall = VideoManager.GetAllVideoTabCollection;
                        if (vlistall.Any())
                        {
                            ltotal = vlistall.Count; 
                            List<VideoManager.Video> vlist = Youtuber.GetVideosStats(vlistall);
                            if (vlist != null && vlist.Count > 0)
                            {

                                foreach (VideoManager.Video tdata in vlistall)
                                {
                                    lock (lockobj1)
                                    {
                                        VideoManager.Video tV = vlist.Where(x => x.ID == tdata.ID).FirstOrDefault();
                                        if (tV != null)
                                        {
                                            VideoManager.Video lv = VideoManager.GetLastVideoTab(tV.ID);
                                            // A gap of two or more days triggers the filling, as
                                            // in the video branch.
                                            if (DateTime.Now.Date.Subtract(lv.AddOn.Date).TotalDays > 1)
                                            {

                                                

                                                // The fetched counts are kept aside, as the filled days overwrite tV.
                                                VideoManager.Video fetched = new VideoManager.Video { ViewCount = tV.ViewCount, NumLikes = tV.NumLikes, NumDislikes = tV.NumDislikes, AddOn = tV.AddOn };
                                                for (DateTime i = lv.AddOn; i < DateTime.Now.Date; i = i.AddDays(1))
                                                {
                                                    if (lv.AddOn != i) 
                                                    {
                                                        // Same per-day estimate as the video branch, built
                                                        // from the latest video-tab row.
                                                        tV.ViewCount = VideoManager.GetLastVideoTab(tV.ID).ViewCount + (long)Globals.CalculateDiffAverage(new List<DateTime> { lv.AddOn, DateTime.Now }, new List<long> { lv.ViewCount, fetched.ViewCount });
                                                        tV.NumLikes = VideoManager.GetLastVideoTab(tV.ID).NumLikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lv.AddOn, DateTime.Now }, new List<long> { lv.NumLikes, fetched.NumLikes });
                                                        tV.NumDislikes = VideoManager.GetLastVideoTab(tV.ID).NumDislikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lv.AddOn, DateTime.Now }, new List<long> { lv.NumDislikes, fetched.NumDislikes });
                                                        tV.AddOn = i;
                                                        VideoManager.AddVideoTabStats(tV);
                                                    }
                                               }
                                                tV.ViewCount = fetched.ViewCount;
                                                tV.NumLikes = fetched.NumLikes;
                                                tV.NumDislikes = fetched.NumDislikes;
                                                tV.AddOn = fetched.AddOn;

                                            }


                                            VideoManager.AddVideoTabStats(tV);
                                            AppGlobals.Main.Changeprogress(lcount, ltotal, tV.Title, "Updating Videos............");
                                            lcount++;
                                            
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            AppGlobals.Main.Changeprogress(0, 0, "", "");
                        }
                    });
                }

               

                if (runer.Contains(Runer.Keyword))
                {
                    ThreadPool.QueueUserWorkItem(y =>
                    {
                       

                        // These counters live inside the work item; lcount starts at 0 and rises
                        // once per keyword after all its region ranks are stored.
                        int lcount = 0;
                        int ltotal = 0;



                        // Own and competitor keywords are checked together in one list.
                        List<KeywordManager.Keyword> all = KeywordManager.keywordSelfCollection;
                        all.AddRange(KeywordManager.keywordCompetitorCollection);

                        List<VideoManager.Video> lAllvideoList = VideoManager.GetAllKeywordVideoCollection;
                        // Only keywords whose VideoID matches the ID of a stored keyword video are
                        // ranked; ltotal is the size of this filtered list.
                        List<KeywordManager.Keyword> akl = all.Where(x => lAllvideoList.Any(z => z.ID == x.VideoID)).ToList();
                        ltotal = akl.Count;

                        if (akl.Any())
                        {



                            akl.ForEach(keywordrank =>
                            {
                                // Keywords with an ID of zero or below are skipped and do not
                                // advance lcount.
                                if (keywordrank.ID > 0)
                                {
                                    VideoManager.Video v = VideoManager.GetVideo(keywordrank.VideoID);
                                    // A video with a null or empty VideoID is skipped, and lcount
                                    // is not advanced for it.
                                    if (!string.IsNullOrEmpty(v.VideoID))
                                    {
                                        
                                            // The Google rank comes from
                                            // AppGlobals.Main.ShowBowser and the YouTube worldwide
                                            // rank from Youtuber.GetRank with "US"; both calls run
                                            // outside the lock, so other work items can proceed
                                            // meanwhile.
                                            int RankGo = AppGlobals.Main.ShowBowser(keywordrank.Name, v.VideoID);
                                            AppGlobals.Main.Changeprogress(lcount, ltotal, v.Title, "Updating Google Worldwide Rank (" + RankGo.ToString() + ")");

                                            keywordrank.KeyWordRank = new KeywordManager.KeywordRank();

                                            int RankYT = Youtuber.GetRank(v.VideoID, keywordrank.Name, "US", " ");
                                            keywordrank.KeyWordRank.YTRank = RankYT;
                                            AppGlobals.Main.Changeprogress(lcount, ltotal, v.Title, "Updating YouTube Worldwide Rank (" + RankYT.ToString() + ")");

                                            keywordrank.KeyWordRank.GORank = RankGo;
                                            keywordrank.KeyWordRank.KeywordID = keywordrank.ID;
                                            keywordrank.KeyWordRank.Date = DateTime.Now;

                                            lock (lockobj1)
                                            {
                                                // The keyword returned by InsertKeyword replaces the
                                                // local one, and its ID is then copied onto the rank
                                                // so the rank row points at the stored keyword.
                                                keywordrank = KeywordManager.InsertKeyword(keywordrank);
                                                KeywordManager.UpdateLastCheckOn(keywordrank.ID);
                                                keywordrank.KeyWordRank.KeywordID = keywordrank.ID;
                                                // The rank returned by the insert is kept because
                                                // its ID links each region rank below.
                                                keywordrank.KeyWordRank = KeywordManager.InsertKeywordRank(keywordrank.KeyWordRank);
                                                AppGlobals.Main.Changeprogress(lcount, ltotal, v.Title, "Updating KeywordRank ...");
                                            }

                                            // A YouTube rank is fetched for every region in
                                            // AppGlobals.dctregion, and each one is stored against
                                            // this keyword rank's ID.
                                            foreach (RegionManager.Region region in AppGlobals.dctregion.Values)
                                            {
                                                KeywordManager.RegionRank rr = new KeywordManager.RegionRank();
                                                rr.KeywordRankID = keywordrank.KeyWordRank.ID;
                                                rr.Rank = Youtuber.GetRank(v.VideoID, keywordrank.Name, region.RegionCode, " ");
                                                rr.RegionID = region.RegionID;


                                                lock (lockobj1)
                                                {
                                                    AppGlobals.Main.Changeprogress(lcount, ltotal, keywordrank.Name, "Updating " + region.RegionName + " Region Rank (" + rr.Rank.ToString() + ")");
                                                    KeywordManager.InsertKeywordRegion(rr);
                                                    // A region-change record for the current account,
                                                    // stamped with the current time, is saved and also
                                                    // added to the in-memory dictionary.
                                                    AccountManager.ChangeRegion lcr = new AccountManager.ChangeRegion();
                                                    lcr.RegionID = region.RegionID;
                                                    lcr.LastDatetime = DateTime.Now;
                                                    lcr.AccountId = AppGlobals.Account.Id;
                                                    AccountManager.InsertChangeRegion(lcr);
                                                    AppGlobals.AddChangeRegionDict(lcr);
                                                }
                                            }
                                            // The progress call after the increment shows this
                                            // keyword as done.
                                            lcount++;
                                            AppGlobals.Main.Changeprogress(lcount, ltotal, keywordrank.Name, "");
                                        
                                    }
                                }


                            });
                        }
                        else
                        {
                            AppGlobals.Main.Changeprogress(0, 0, "", "");
                        }
                    });
                }
            };
            // Both handlers are attached to the new worker before it starts.
            BackgroundWorker.DoWork += StartThread;
            BackgroundWorker.RunWorkerCompleted += ThreadCompleted;
            BackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Relays ChannelManager progress to the main window with a fixed channel status text.
        /// </summary>
        private static void ChannelManager_Progressbar(int i, int total, string name)
        {
            AppGlobals.Main.Changeprogress(i, total, name, "Updating Channels............");
        }

        /// <summary>
        /// Clearing Action and BackgroundWorker leaves no reference to this run; the null check
        /// avoids calling into a main window that is not there.
        /// </summary>
        private static void ThreadCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Action = null;
            BackgroundWorker = null;
            if (AppGlobals.Main != null)
            {
                AppGlobals.Main.ProgressCompleted();
            }
        }

        private static void StartThread(object sender, DoWorkEventArgs e)
        {
            // Invoking Action only queues the work items, so DoWork returns once they are queued,
            // and the items themselves go on running on pool threads.
            if (Action != null)
            {
                Action.Invoke("");
                if (AppGlobals.Main != null)
                {
                    AppGlobals.Main.TimerEnabled = false;
                }
            }
        }

        private static void StopAll()
        {
            if (BackgroundWorker.IsBusy)
            {
                BackgroundWorker.CancelAsync();
            }
        }

    }
}
