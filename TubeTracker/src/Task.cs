/*
 * Refreshes stored tracking data for channels, videos and keyword ranks, either in bulk through
 * RunAll or for one record through the Update methods. RunAll builds one action that queues a
 * thread-pool work item for each requested Runer value, then runs that action on a
 * BackgroundWorker whose completion handler clears the shared static state and tells the main form
 * that progress is finished. Each video work item fetches fresh statistics, writes filler rows for
 * skipped days from Globals.CalculateDiffAverage, then stores today's row. Keyword work items
 * fetch Google, YouTube and per-region ranks and insert them parent first, so each child row gets
 * its parent's ID. Writes go through one static lock, and progress goes to
 * AppGlobals.Main.Changeprogress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Seldatix;
using System.Data;
using System.Threading;

namespace TubeTracker
{
    /// <summary>
    /// Holds only static members, so every caller shares the one worker, the one pending action and
    /// the one lock declared below; each RunAll call replaces the worker and action left by the
    /// previous one.
    /// </summary>
    public class Task
    {

        /// <summary>
        /// Chooses which refresh RunAll queues; the list passed to RunAll may hold several values,
        /// and each one present queues its own work item, tested in the order Channel, Video,
        /// VideoVideoTab, Keyword, KeywodUpdateWitRegions.
        /// </summary>
        public enum Runer
        {
            /// <summary>
            /// Fetches Google, YouTube and per-region ranks for tracked keywords whose last rank is
            /// dated before today.
            /// </summary>
            Keyword,
            /// <summary>
            /// Refreshes statistics for the videos returned by
            /// VideoManager.GetAllKeywordVideoCollection.
            /// </summary>
            Video,
            /// <summary>
            /// Updates channels whose latest video check is at least a full day before today's
            /// midnight.
            /// </summary>
            Channel,
            /// <summary>
            /// Same refresh as Video, but for the video-tab collection and its separate stats
            /// store.
            /// </summary>
            VideoVideoTab,
            /// <summary>
            /// Refetches only region ranks, for regions whose last recorded change is 12 or more
            /// hours old, with no date filter on the keywords.
            /// </summary>
            KeywodUpdateWitRegions
        }

        /// <summary>
        /// Created anew by each RunAll call and set back to null by ThreadCompleted; StopAll reads
        /// it.
        /// </summary>
        private static System.ComponentModel.BackgroundWorker BackgroundWorker = null;
        /// <summary>
        /// Built by RunAll and invoked once by StartThread on the worker thread, which passes an
        /// empty string.
        /// </summary>
        private static Action<string> _Action;

        /// <summary>
        /// Passed as both the worker-thread and the I/O-completion-thread limit to
        /// ThreadPool.SetMaxThreads in RunAll.
        /// </summary>
        private const int THREAD_POOL_SIZE = 1;
        /// <summary>
        /// Builds the refresh action for the requested kinds and starts it on a new
        /// BackgroundWorker. The action only queues thread-pool work items and returns, so DoWork
        /// ends as soon as the items are queued; ThreadCompleted and the main form's
        /// ProgressCompleted can therefore run while the queued refreshes are still working. The
        /// list is captured by the action, so it is read when StartThread runs, not when RunAll is
        /// called.
        /// </summary>
        public static void RunAll(List<Runer> runer)
        {
            // Asks the process-wide thread pool for at most THREAD_POOL_SIZE threads of each kind;
            // the framework refuses limits below the processor count, and in that case the
            // previous limits stay.
            System.Threading.ThreadPool.SetMaxThreads(THREAD_POOL_SIZE, THREAD_POOL_SIZE);
            // Progress reporting is enabled on the worker, but progress in this class goes
            // straight to AppGlobals.Main.Changeprogress rather than through ReportProgress.
            BackgroundWorker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true};
            _Action = (word) =>
            {
                if (runer.Contains(Runer.Channel))
                {
                    ThreadPool.QueueUserWorkItem((Object y) =>
                                                 {
                                                     // A channel qualifies when today's midnight minus
                                                     // LatestVideoCheckDate is at least one day. The time
                                                     // of day counts here, unlike the video filters: a
                                                     // check at 15:00 yesterday gives 9 hours and waits
                                                     // until tomorrow, while one at 00:00 yesterday
                                                     // qualifies.
                                                     List<ChannelManager.Channel> channellist = ChannelManager.GetAllChannelCollection.Where(x => DateTime.Now.Date.Subtract(x.LatestVideoCheckDate).TotalDays >= 1.0).ToList();
                                                     // With no qualifying channel, the progress display
                                                     // is reset to zero of zero instead.
                                                     if (channellist.Any())
                                                     {
                                                         // Removing before adding keeps exactly one
                                                         // subscription of the static handler, so repeated
                                                         // runs do not report each channel step twice.
                                                         ChannelManager.Progressbar -= ChannelManager_Progressbar;
                                                         ChannelManager.Progressbar += ChannelManager_Progressbar;
                                                         // ChannelManager reports its own steps through the
                                                         // Progressbar event handled below; UpdateChannel
                                                         // passes the same two flags.
                                                         ChannelManager.InsertorUpdateChannel(channellist, true, true);
                                                     }
                                                     else
                                                         AppGlobals.Main.Changeprogress(0, 0, "", "");
                                                 }, null);
                }
                // lcount and ltotal live outside the work item and are captured by it; lcount
                // starts at 1, so the first stored video is reported as 1 of N.
                if (runer.Contains(Runer.Video))
                {
                    int lcount = 1;
                    int ltotal = 0;
                    ThreadPool.QueueUserWorkItem((Object y) =>
                    {
                        List<VideoManager.Video> lAllvideoList = VideoManager.GetAllKeywordVideoCollection;
                        // LastChecked is cut to its date, so a check made any time yesterday gives
                        // exactly one day and qualifies, while a check today gives zero and is
                        // skipped.
                        List<VideoManager.Video> lvideoupdatelist = lAllvideoList.Where(x => DateTime.Now.Date.Subtract(x.LastChecked.Date).TotalDays >= 1.0).ToList();
                        if (lvideoupdatelist.Any())
                        {
                            // Fresh statistics come from Youtuber.GetVideosStats, and only results
                            // whose ID matches a requested video are kept; ltotal is the count
                            // after this filter.
                            List<VideoManager.Video> lvideolistforupdation =
                                   Youtuber.GetVideosStats(lvideoupdatelist).Where(x => lvideoupdatelist.Any(z => z.ID == x.ID)).ToList();
                            ltotal = lvideolistforupdation.Count;
                            if (lvideolistforupdation != null && lvideolistforupdation.Count > 0)
                            {
                                foreach (VideoManager.Video item in lvideolistforupdation)
                                {
                                    if (item != null)
                                    {
                                        // The newest stored statistics row for this video; its
                                        // AddOn date decides whether days are missing and is the
                                        // starting point for filler values.
                                        VideoManager.Video lLastVideoStats = VideoManager.GetLastVideo(item.ID);
                                        TimeSpan ldays = DateTime.Now.Date.Subtract(lLastVideoStats.AddOn.Date);
                                        // Filler rows are made only when the gap is two or more
                                        // whole days and a stored row exists (ID above zero).
                                        // Example: last row dated the 1st, today the 4th: the gap
                                        // is 3, the loop visits the 1st (skipped), the 2nd and the
                                        // 3rd, writing two filler rows, and the 4th fails the i <
                                        // today test. A last row from yesterday gives gap 1 and no
                                        // filler.
                                        if (ldays.TotalDays > 1 && lLastVideoStats.ID > 0)
                                        {
                                            // i keeps AddOn's time of day, so if AddOn is not
                                            // midnight the filler rows carry that same time.
                                            for (DateTime i = lLastVideoStats.AddOn; i < DateTime.Now.Date; i = i.AddDays(1))
                                            {
                                                // Skips the first pass, whose day already has a
                                                // stored row.
                                                if (lLastVideoStats.AddOn != i)
                                                {
                                                    VideoManager.Video lobjtemvideo = new VideoManager.Video();
                                                    lobjtemvideo.Title = item.Title;
                                                    lobjtemvideo.ChannelTitle = item.ChannelTitle;
                                                    lobjtemvideo.Description = item.Description;
                                                    lobjtemvideo.PublishAt = item.PublishAt;
                                                    lobjtemvideo.ID = item.ID;
                                                    lobjtemvideo.owner = item.owner;
                                                    lobjtemvideo.ParentID = item.ParentID;
                                                    // Reread on each pass, after the previous pass's
                                                    // insert, so each filler row is built on whatever
                                                    // GetLastVideo returns at that moment rather than on
                                                    // lLastVideoStats.
                                                    VideoManager.Video ltempvideo = VideoManager.GetLastVideo(item.ID);
                                                    // Each counter adds to the reread row a value from
                                                    // Globals.CalculateDiffAverage over the same two
                                                    // points: the last stored row's AddOn with its
                                                    // count, and the current time with the fresh count.
                                                    // The result is cast to long, so any fraction is
                                                    // dropped.
                                                    long ltempviewcount = ltempvideo.ViewCount + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.ViewCount, item.ViewCount });
                                                    lobjtemvideo.ViewCount = ltempviewcount;
                                                    lobjtemvideo.NumLikes = ltempvideo.NumLikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.NumLikes, item.NumLikes });
                                                    lobjtemvideo.NumDislikes = ltempvideo.NumDislikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.NumDislikes, item.NumDislikes });
                                                    lobjtemvideo.CommentCount = ltempvideo.CommentCount + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.CommentCount, item.CommentCount });
                                                    // Dates the filler row to the day being filled.
                                                    lobjtemvideo.AddOn = i;
                                                    lock (lockobj1)
                                                    {
                                                        VideoManager.AddVideoStats(lobjtemvideo);
                                                    }
                                                }
                                            }
                                        }
                                        // The fresh row is stamped with today's midnight, so the
                                        // next run measures its gap from today.
                                        item.AddOn = DateTime.Now.Date;
                                        // Every AddVideoStats and AddVideoTabStats call in this
                                        // class takes lockobj1, so work items and the
                                        // single-update methods do not interleave their stats
                                        // writes.
                                        lock (lockobj1)
                                        {
                                            VideoManager.AddVideoStats(item);
                                        }
                                        // Reported after each stored video, with lcount counting
                                        // up from 1 to ltotal.
                                        AppGlobals.Main.Changeprogress(lcount, ltotal, item.Title, "Updating Videos............");
                                        lcount++;
                                    }
                                }
                            }
                        }
                        else
                            AppGlobals.Main.Changeprogress(0, 0, "", "");
                    }, null);
                }
                // Mirrors the Video block step for step, but reads GetAllVideoTabCollection and
                // reads and writes through GetLastVideoTab and AddVideoTabStats, so the two stats
                // stores are filled independently.
                if (runer.Contains(Runer.VideoVideoTab))
                {
                    int lcount = 1;
                    int ltotal = 0;
                    ThreadPool.QueueUserWorkItem((Object y) =>
                    {
                        List<VideoManager.Video> lAllvideoList = VideoManager.GetAllVideoTabCollection;
                        List<VideoManager.Video> lvideoupdatelist = lAllvideoList.Where(x => DateTime.Now.Date.Subtract(x.LastChecked.Date).TotalDays >= 1.0).ToList();
                        if (lvideoupdatelist.Any())
                        {
                            List<VideoManager.Video> lvideolistforupdation =
                                   Youtuber.GetVideosStats(lvideoupdatelist).Where(x => lvideoupdatelist.Any(z => z.ID == x.ID)).ToList();
                            ltotal = lvideolistforupdation.Count;
                            if (lvideolistforupdation != null && lvideolistforupdation.Count > 0)
                            {
                                foreach (VideoManager.Video item in lvideolistforupdation)
                                {
                                    if (item != null)
                                    {
                                        // The base row comes from the video-tab store, so gaps
                                        // here are counted apart from the keyword-video store.
                                        VideoManager.Video lLastVideoStats = VideoManager.GetLastVideoTab(item.ID);
                                        TimeSpan ldays = DateTime.Now.Date.Subtract(lLastVideoStats.AddOn.Date);
                                        if (ldays.TotalDays > 1 && lLastVideoStats.ID > 0)
                                        {
                                            for (DateTime i = lLastVideoStats.AddOn; i < DateTime.Now.Date; i = i.AddDays(1))
                                            {
                                                if (lLastVideoStats.AddOn != i)
                                                {
                                                    VideoManager.Video lobjtemvideo = new VideoManager.Video();
                                                    lobjtemvideo.Title = item.Title;
                                                    lobjtemvideo.ChannelTitle = item.ChannelTitle;
                                                    lobjtemvideo.Description = item.Description;
                                                    lobjtemvideo.PublishAt = item.PublishAt;
                                                    lobjtemvideo.ID = item.ID;
                                                    lobjtemvideo.owner = item.owner;
                                                    lobjtemvideo.ParentID = item.ParentID;
                                                    // Reread from the video-tab store on each pass,
                                                    // after the previous filler insert, as in the Video
                                                    // block.
                                                    VideoManager.Video ltempvideo = VideoManager.GetLastVideoTab(item.ID);
                                                    long ltempviewcount = ltempvideo.ViewCount + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.ViewCount, item.ViewCount });
                                                    lobjtemvideo.ViewCount = ltempviewcount;
                                                    lobjtemvideo.NumLikes = ltempvideo.NumLikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.NumLikes, item.NumLikes });
                                                    lobjtemvideo.NumDislikes = ltempvideo.NumDislikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.NumDislikes, item.NumDislikes });
                                                    lobjtemvideo.CommentCount = ltempvideo.CommentCount + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.CommentCount, item.CommentCount });
                                                    lobjtemvideo.AddOn = i;
                                                    lock (lockobj1)
                                                    {
                                                        VideoManager.AddVideoTabStats(lobjtemvideo);
                                                    }
                                                }
                                            }
                                        }
                                        // Today's row goes to the video-tab store with a midnight
                                        // AddOn.
                                        item.AddOn = DateTime.Now.Date;
                                        lock (lockobj1)
                                        {
                                            VideoManager.AddVideoTabStats(item);
                                        }
                                        AppGlobals.Main.Changeprogress(lcount, ltotal, item.Title, "Updating Videos............");
                                        lcount++;
                                    }
                                }
                            }

                        }
                        else
                            AppGlobals.Main.Changeprogress(0, 0, "", "");
                    }, null);
                }
                // Self and competitor keywords are ranked together, and so are the competitor rows
                // under each own keyword. A keyword is taken only if its last rank is from before
                // today and its video is still tracked.
                if (runer.Contains(Runer.Keyword))
                {
                    // Unlike the video blocks, lcount starts at 0 and is raised only after a
                    // keyword's region ranks are stored, so the keyword in progress is reported as
                    // the number finished so far.
                    ThreadPool.QueueUserWorkItem((Object y) =>
                    {
                        int lcount = 0;
                        int ltotal = 0;
                        List<KeywordManager.Keyword> LallKeyword = new List<KeywordManager.Keyword>();
                        LallKeyword.AddRange(KeywordManager.keywordSelfCollection);
                        LallKeyword.AddRange(KeywordManager.keywordCompetitorCollection);
                        // Adds, for each own keyword, whatever GetKeywordCollection returns for
                        // Owner.Self with that keyword's ID as the last argument.
                        LallKeyword.AddRange(KeywordManager.keywordSelfCollection.SelectMany(x => KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, int.MaxValue, 0, x.ID)));
                        List<VideoManager.Video> lAllvideoList = VideoManager.GetAllKeywordVideoCollection;
                        // KeyWordRank.Date is cut to its date, so a rank taken any time yesterday
                        // qualifies today; matching compares VideoID with the tracked videos' ID,
                        // not with their VideoID string.
                        List<KeywordManager.Keyword> lkeywordfortrackingList =
                                         LallKeyword.Where(x => DateTime.Now.Date.Subtract(x.KeyWordRank.Date).TotalDays >= 1.0).ToList().Where(x => lAllvideoList.Any(z => z.ID == x.VideoID)).ToList();
                        ltotal = lkeywordfortrackingList.Count;
                        if (lkeywordfortrackingList.Any())
                        {
                            lkeywordfortrackingList.ForEach(delegate(KeywordManager.Keyword keywordrank)
                            {
                                // Keywords with ID zero or below are skipped without raising
                                // lcount, so the final count can stay below ltotal.
                                if (keywordrank.ID > 0)
                                {
                                    VideoManager.Video objvideo = VideoManager.GetVideo(keywordrank.VideoID);

                                    // An empty or missing VideoID string on the stored video also
                                    // skips the keyword.
                                    if (!string.IsNullOrEmpty(objvideo.VideoID))
                                    {
                                        // The Google rank comes from the main form's ShowBowser
                                        // with the keyword text and the video's string ID, taken
                                        // before the YouTube rank and before the new KeywordRank
                                        // exists.
                                        int gorank = AppGlobals.Main.ShowBowser(keywordrank.Name, objvideo.VideoID);
                                        AppGlobals.Main.Changeprogress(lcount, ltotal, objvideo.Title, "Updating Google Worldwide Rank (" + gorank.ToString() + ")");
                                        // Replaces the keyword's previous rank object; its Date,
                                        // set to now below, is what the next run's day filter
                                        // reads.
                                        keywordrank.KeyWordRank = new KeywordManager.KeywordRank();
                                        // The YouTube rank is fetched with region code US and a
                                        // single-space last argument.
                                        int ytrank = Youtuber.GetRank(objvideo.VideoID, keywordrank.Name, "US", " ");
                                        keywordrank.KeyWordRank.YTRank = ytrank;
                                        AppGlobals.Main.Changeprogress(lcount, ltotal, objvideo.Title, "Updating YouTube Worldwide Rank (" + ytrank.ToString() + ")");

                                        keywordrank.KeyWordRank.GORank = gorank;
                                        keywordrank.KeyWordRank.KeywordID = keywordrank.ID;
                                        keywordrank.KeyWordRank.Date = DateTime.Now;
                                        // The keyword is saved first and the returned object
                                        // replaces the local one, because the rank row needs the
                                        // keyword's ID and the region rows need the rank row's ID;
                                        // moving these inserts out of order would hand the child
                                        // rows IDs not yet assigned.
                                        keywordrank = KeywordManager.InsertKeyword(keywordrank);

                                        lock (lockobj1)
                                        {
                                            KeywordManager.UpdateLastCheckOn(keywordrank.ID);
                                        }

                                        keywordrank.KeyWordRank.KeywordID = keywordrank.ID;
                                        lock (lockobj1)
                                        {
                                            // The returned rank carries the ID that every region
                                            // row of this pass points to.
                                            keywordrank.KeyWordRank = KeywordManager.InsertKeywordRank(keywordrank.KeyWordRank);
                                        }
                                        AppGlobals.Main.Changeprogress(lcount, ltotal, objvideo.Title, "Updating KeywordRank ...");
                                        // One rank per region configured for the current account;
                                        // each fetch is followed by a rank insert and a
                                        // region-change record.
                                        foreach (RegionManager.Region region in RegionManager.GetRegionCollectionByAccount(AppGlobals.Account.Id).Values)
                                        {
                                            KeywordManager.RegionRank temp = new KeywordManager.RegionRank();
                                            temp.KeywordRankID = keywordrank.KeyWordRank.ID;
                                            temp.Rank = Youtuber.GetRank(objvideo.VideoID, keywordrank.Name, region.RegionCode, " ");
                                            temp.RegionID = region.RegionID;
                                            lock (lockobj1)
                                            {
                                                // The progress update and both inserts share one
                                                // lock hold, so each region's rank row and its
                                                // change record are written together.
                                                AppGlobals.Main.Changeprogress(lcount, ltotal, keywordrank.Name, "Updating " + region.RegionName + " Region Rank (" + temp.Rank.ToString() + ")");
                                                KeywordManager.InsertKeywordRegion(temp);
                                                // Records the region as refreshed now, both through
                                                // AccountManager and through
                                                // AppGlobals.AddChangeRegionDict; the
                                                // KeywodUpdateWitRegions block picks regions by
                                                // LastDatetime from AppGlobals.dctChangeregion.
                                                AccountManager.ChangeRegion objchnageregion = new AccountManager.ChangeRegion();
                                                objchnageregion.RegionID = region.RegionID;
                                                objchnageregion.LastDatetime = DateTime.Now;
                                                objchnageregion.AccountId = AppGlobals.Account.Id;
                                                AccountManager.InsertChangeRegion(objchnageregion);
                                                AppGlobals.AddChangeRegionDict(objchnageregion);

                                            }
                                        }
                                        // Counted only for keywords that reached this point; the
                                        // last report for the keyword carries an empty message.
                                        lcount++;
                                        AppGlobals.Main.Changeprogress(lcount, ltotal, keywordrank.Name, "");
                                    }
                                }
                            });
                        }
                        else
                            AppGlobals.Main.Changeprogress(0, 0, "", "");
                    }, null);

                }
                // Refetches region ranks for every tracked keyword, whatever its last rank date,
                // but only for regions whose change record is stale.
                if (runer.Contains(Runer.KeywodUpdateWitRegions))
                {
                    ThreadPool.QueueUserWorkItem((Object y) =>
                                                     {
                                                         int lcount = 0;
                                                         int ltotal = 0;
                                                         List<KeywordManager.Keyword> LallKeyword = new List<KeywordManager.Keyword>();
                                                         LallKeyword.AddRange(KeywordManager.keywordSelfCollection);
                                                         LallKeyword.AddRange(KeywordManager.keywordCompetitorCollection);
                                                         LallKeyword.AddRange(KeywordManager.keywordSelfCollection.SelectMany(x => KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, int.MaxValue, 0, x.ID)));
                                                         List<VideoManager.Video> lAllvideoList = VideoManager.GetAllKeywordVideoCollection;
                                                         List<KeywordManager.Keyword> lkeywordfortrackingList =
                                                             LallKeyword.Where(x => lAllvideoList.Any(z => z.ID == x.VideoID)).ToList();
                                                         // A region entry qualifies when its LastDatetime,
                                                         // time of day included, is 12 or more hours old: an
                                                         // entry 13 hours old qualifies, one 5 hours old does
                                                         // not. With no qualifying entry nothing is fetched
                                                         // and progress resets.
                                                         List<AccountManager.ChangeRegion> Changeregion =
                                                             AppGlobals.dctChangeregion.Values.Where(
                                                                 x => DateTime.Now.Subtract(x.LastDatetime).TotalHours >= 12).ToList();
                                                         if (Changeregion.Any())
                                                         {
                                                             // ltotal counts all tracked keywords, including
                                                             // those later skipped for their ID or VideoID.
                                                             ltotal = lkeywordfortrackingList.Count;
                                                             // Collects each region ID that got a new rank once,
                                                             // so its change record is written once after all
                                                             // keywords instead of once per keyword.
                                                             List<int> rigionid = new List<int>();
                                                             lkeywordfortrackingList.ForEach(delegate(KeywordManager.Keyword keywordrank)
                                                             {
                                                                 if (keywordrank.ID > 0)
                                                                 {
                                                                     VideoManager.Video objvideo = VideoManager.GetVideo(keywordrank.VideoID);

                                                                     if (!string.IsNullOrEmpty(objvideo.VideoID))
                                                                     {
                                                                         foreach (RegionManager.Region region in RegionManager.GetRegionCollectionByAccount(AppGlobals.Account.Id).Values)
                                                                         {
                                                                             // Each stale entry whose RegionID matches yields one
                                                                             // fetch and one row, so two stale entries for the
                                                                             // same region would give that keyword two rows for
                                                                             // it.
                                                                             foreach (AccountManager.ChangeRegion chanregion in Changeregion)
                                                                             {
                                                                                 if (chanregion.RegionID == region.RegionID)
                                                                                 {
                                                                                     KeywordManager.RegionRank temp = new KeywordManager.RegionRank();
                                                                                     // Region rows attach to the ID of the KeyWordRank
                                                                                     // already on the keyword object; this block creates
                                                                                     // no new KeywordRank row.
                                                                                     temp.KeywordRankID = keywordrank.KeyWordRank.ID;
                                                                                     temp.Rank = Youtuber.GetRank(objvideo.VideoID, keywordrank.Name, region.RegionCode, " ");
                                                                                     temp.RegionID = region.RegionID;
                                                                                     if (!rigionid.Contains(region.RegionID))
                                                                                         rigionid.Add(region.RegionID);
                                                                                     AppGlobals.Main.Changeprogress(lcount, ltotal, keywordrank.Name, "Updating " + region.RegionName + " Region Rank (" + temp.Rank.ToString() + ")");
                                                                                     lock (lockobj1)
                                                                                     {
                                                                                         KeywordManager.InsertKeywordRegion(temp);
                                                                                     }
                                                                                 }
                                                                             }
                                                                         }
                                                                         // The keyword is marked checked even when no region
                                                                         // matched, as long as its video ID string was
                                                                         // present.
                                                                         KeywordManager.UpdateLastCheckOn(keywordrank.ID);
                                                                         lcount++;
                                                                         AppGlobals.Main.Changeprogress(lcount, ltotal, keywordrank.Name, "");
                                                                     }
                                                                 }
                                                             });
                                                             // Written after the loop, so every keyword is
                                                             // fetched before a region's timestamp moves; each
                                                             // record is stamped with the time it is written,
                                                             // which starts the 12-hour wait again.
                                                             if (rigionid.Count > 0)
                                                             {
                                                                 foreach (int item in rigionid)
                                                                 {
                                                                     AccountManager.ChangeRegion objchnageregion = new AccountManager.ChangeRegion();
                                                                     objchnageregion.RegionID = item;
                                                                     objchnageregion.LastDatetime = DateTime.Now;
                                                                     objchnageregion.AccountId = AppGlobals.Account.Id;
                                                                     AccountManager.InsertChangeRegion(objchnageregion);
                                                                     AppGlobals.AddChangeRegionDict(objchnageregion);
                                                                 }
                                                             }
                                                         }
                                                         else
                                                             AppGlobals.Main.Changeprogress(0, 0, "", "");
                                                     }, null);
                }
            };
            // Runs the worker only when it exists and is idle; otherwise the main form shows a
            // busy message and nothing is queued.
            if (BackgroundWorker != null && !BackgroundWorker.IsBusy)
            {
                // The handlers are attached to the worker created in this call, so each worker
                // gets StartThread and ThreadCompleted once.
                BackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(StartThread);
                BackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(ThreadCompleted);
                BackgroundWorker.RunWorkerAsync();
            }
            else
            {
                AppGlobals.Main.Changeprogress(0, 0, "Busy in another process. Please try after some time", "Please try after some time");
            }
        }

        /// <summary>
        /// Refreshes one keyword's ranks as the Keyword block does, but with no date filter and
        /// without writing region-change records. The ID arrives as object and goes through
        /// Convert.ToInt32, so a boxed int or numeric string works, null becomes 0, and a
        /// non-numeric string throws FormatException.
        /// </summary>
        public static void UpdateKeyword(object keywordid)
        {
            KeywordManager.Keyword keywordrank = KeywordManager.GetKeyword(KeywordManager.KeyowrdBY.ID, Convert.ToInt32(keywordid), "");
            // Only a keyword with a positive ID and a video with a non-empty VideoID string is
            // ranked; otherwise the method returns without any progress report.
            if (keywordrank.ID > 0)
            {
                VideoManager.Video objvideo = VideoManager.GetVideo(keywordrank.VideoID);
                if (!string.IsNullOrEmpty(objvideo.VideoID))
                {
                    // Progress stays at 0 of 1 while working and ends at 1 of 1, since one keyword
                    // is processed.
                    int gorank = AppGlobals.Main.ShowBowser(keywordrank.Name, objvideo.VideoID);
                    keywordrank.KeyWordRank = new KeywordManager.KeywordRank();
                    int ytrank = Youtuber.GetRank(objvideo.VideoID, keywordrank.Name, "US", " ");
                    keywordrank.KeyWordRank.YTRank = ytrank;

                    AppGlobals.Main.Changeprogress(0, 1, objvideo.Title, "Updating YouTube Worldwide Rank (" + ytrank.ToString() + ")");
                    keywordrank.KeyWordRank.GORank = gorank;
                    keywordrank.KeyWordRank.KeywordID = keywordrank.ID;
                    keywordrank.KeyWordRank.Date = DateTime.Now;

                    // The keyword insert, last-check update and rank insert run under one lock
                    // hold, so no other locked writer comes between them; the rank's returned ID
                    // then feeds the region rows.
                    lock (lockobj1)
                    {
                        keywordrank = KeywordManager.InsertKeyword(keywordrank);
                        KeywordManager.UpdateLastCheckOn(keywordrank.ID);

                        keywordrank.KeyWordRank.KeywordID = keywordrank.ID;
                        keywordrank.KeyWordRank = KeywordManager.InsertKeywordRank(keywordrank.KeyWordRank);

                        AppGlobals.Main.Changeprogress(0, 1, objvideo.Title, "Updating KeywordRank ...");
                    }

                    // One region rank per account region, each pointing to the rank row just
                    // stored.
                    foreach (RegionManager.Region region in RegionManager.GetRegionCollectionByAccount(AppGlobals.Account.Id).Values)
                    {
                        KeywordManager.RegionRank temp = new KeywordManager.RegionRank();
                        temp.KeywordRankID = keywordrank.KeyWordRank.ID;
                        temp.Rank = Youtuber.GetRank(objvideo.VideoID, keywordrank.Name, region.RegionCode, " ");
                        temp.RegionID = region.RegionID;
                        lock (lockobj1)
                        {
                            AppGlobals.Main.Changeprogress(0, 1, keywordrank.Name, "Updating " + region.RegionName + " Region Rank (" + temp.Rank.ToString() + ")");
                            KeywordManager.InsertKeywordRegion(temp);
                        }
                    }

                    AppGlobals.Main.Changeprogress(1, 1, keywordrank.Name, "");
                }
            }
        }

        /// <summary>
        /// Refreshes one video-tab entry with the gap-filling steps of the VideoVideoTab block,
        /// skipping its date filter; nothing happens if the looked-up entry has ID zero or below.
        /// </summary>
        public static void UpdateVideoTab(object videonum)
        {
            VideoManager.Video objvideo = VideoManager.GetVideoTab(Convert.ToInt32(videonum));
            if (objvideo.ID > 0)
            {
                // Every non-null entry returned is stored, without the ID match the batch path
                // applies.
                List<VideoManager.Video> lvideolistforupdation = Youtuber.GetVideosStats(new List<VideoManager.Video> { objvideo });

                AppGlobals.Main.Changeprogress(0, 1, objvideo.Title, "Updating Videos............");
                foreach (VideoManager.Video item in lvideolistforupdation)
                {
                    if (item != null)
                    {
                        VideoManager.Video lLastVideoStats = VideoManager.GetLastVideoTab(item.ID);
                        TimeSpan ldays = DateTime.Now.Date.Subtract(lLastVideoStats.AddOn.Date);
                        if (ldays.TotalDays > 1 && lLastVideoStats.ID > 0)
                        {
                            // Same gap rule as the batch blocks: only a gap of two or more days
                            // with a stored row creates filler rows, one for each day in between.
                            for (DateTime i = lLastVideoStats.AddOn; i < DateTime.Now.Date; i = i.AddDays(1))
                            {
                                if (lLastVideoStats.AddOn != i)
                                {
                                    VideoManager.Video lobjtemvideo = new VideoManager.Video();
                                    lobjtemvideo.Title = item.Title;
                                    lobjtemvideo.ChannelTitle = item.ChannelTitle;
                                    lobjtemvideo.Description = item.Description;
                                    lobjtemvideo.PublishAt = item.PublishAt;
                                    lobjtemvideo.ID = item.ID;
                                    lobjtemvideo.owner = item.owner;
                                    lobjtemvideo.ParentID = item.ParentID;
                                    VideoManager.Video ltempvideo = VideoManager.GetLastVideoTab(item.ID);
                                    long ltempviewcount = ltempvideo.ViewCount + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.ViewCount, item.ViewCount });
                                    lobjtemvideo.ViewCount = ltempviewcount;
                                    lobjtemvideo.NumLikes = ltempvideo.NumLikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.NumLikes, item.NumLikes });
                                    lobjtemvideo.NumDislikes = ltempvideo.NumDislikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.NumDislikes, item.NumDislikes });
                                    lobjtemvideo.CommentCount = ltempvideo.CommentCount + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.CommentCount, item.CommentCount });
                                    lobjtemvideo.AddOn = i;
                                    lock (lockobj1)
                                    {
                                        VideoManager.AddVideoTabStats(lobjtemvideo);
                                    }
                                }
                            }
                        }
                        item.AddOn = DateTime.Now.Date;
                        lock (lockobj1)
                        {
                            VideoManager.AddVideoTabStats(item);
                        }
                        // Reports 1 of 1 after each returned entry, using the requested entry's
                        // title rather than the fetched one.
                        AppGlobals.Main.Changeprogress(1, 1, objvideo.Title, "Updating Videos............");
                    }
                }
            }
        }
        /// <summary>
        /// Updates one channel regardless of LatestVideoCheckDate, with the same event subscription
        /// and flags as the Channel block.
        /// </summary>
        public static void UpdateChannel(object channelid)
        {
            ChannelManager.Channel channel = ChannelManager.GetChannelByid(Convert.ToInt32(channelid));
            ChannelManager.Progressbar -= ChannelManager_Progressbar;
            ChannelManager.Progressbar += ChannelManager_Progressbar;
            ChannelManager.InsertorUpdateChannel(new List<ChannelManager.Channel> { channel }, true, true);
        }
        /// <summary>
        /// Refreshes one keyword video with the gap-filling steps of the Video block, through
        /// GetLastVideo and AddVideoStats; it applies no date filter and reports no progress.
        /// </summary>
        public static void UpdateVideo(object videonum)
        {
            VideoManager.Video video = VideoManager.GetVideo(Convert.ToInt32(videonum));
            List<VideoManager.Video> videos = new List<VideoManager.Video>();
            videos.Add(video);
            List<VideoManager.Video> lvideolistforupdation = Youtuber.GetVideosStats(videos);

            foreach (VideoManager.Video item in lvideolistforupdation)
            {
                if (item != null)
                {
                    VideoManager.Video lLastVideoStats = VideoManager.GetLastVideo(item.ID);
                    TimeSpan ldays = DateTime.Now.Date.Subtract(lLastVideoStats.AddOn.Date);
                    if (ldays.TotalDays > 1 && lLastVideoStats.ID > 0)
                    {
                        for (DateTime i = lLastVideoStats.AddOn; i < DateTime.Now.Date; i = i.AddDays(1))
                        {
                            if (lLastVideoStats.AddOn != i)
                            {
                                VideoManager.Video lobjtemvideo = new VideoManager.Video();
                                lobjtemvideo.Title = item.Title;
                                lobjtemvideo.ChannelTitle = item.ChannelTitle;
                                lobjtemvideo.Description = item.Description;
                                lobjtemvideo.PublishAt = item.PublishAt;
                                lobjtemvideo.ID = item.ID;
                                lobjtemvideo.owner = item.owner;
                                lobjtemvideo.ParentID = item.ParentID;
                                VideoManager.Video ltempvideo = VideoManager.GetLastVideo(item.ID);
                                long ltempviewcount = ltempvideo.ViewCount + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.ViewCount, item.ViewCount });
                                lobjtemvideo.ViewCount = ltempviewcount;
                                lobjtemvideo.NumLikes = ltempvideo.NumLikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.NumLikes, item.NumLikes });
                                lobjtemvideo.NumDislikes = ltempvideo.NumDislikes + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.NumDislikes, item.NumDislikes });
                                lobjtemvideo.CommentCount = ltempvideo.CommentCount + (long)Globals.CalculateDiffAverage(new List<DateTime> { lLastVideoStats.AddOn, DateTime.Now }, new List<long> { lLastVideoStats.CommentCount, item.CommentCount });
                                lobjtemvideo.AddOn = i;
                                lock (lockobj1)
                                {
                                    VideoManager.AddVideoStats(lobjtemvideo);
                                }
                            }
                        }
                    }
                    // Today's row is stored last, after any filler rows, with a midnight AddOn.
                    item.AddOn = DateTime.Now.Date;
                    lock (lockobj1)
                    {
                        VideoManager.AddVideoStats(item);
                    }
                }
            }
        }

        /// <summary>
        /// Handler for ChannelManager.Progressbar; forwards the step, total and name with a fixed
        /// channel message.
        /// </summary>
        static void ChannelManager_Progressbar(int i, int total, string name)
        {
            AppGlobals.Main.Changeprogress(i, total, name, "Updating Channels............");
        }

        /// <summary>
        /// Shared lock for the stats, keyword, rank and region writes done by the work items and
        /// the single-update methods.
        /// </summary>
        private static object lockobj1 = new object();
        /// <summary>
        /// Runs when StartThread returns, which is after the work items are queued, not after they
        /// finish; it clears the action and worker so the next RunAll starts fresh, and signals
        /// completion to the main form if it still exists.
        /// </summary>
        static void ThreadCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            _Action = null;
            BackgroundWorker = null;
            if (AppGlobals.Main != null)
            {
                AppGlobals.Main.ProgressCompleted();
            }
        }

        /// <summary>
        /// DoWork handler: invokes the action on the worker's thread, which queues the requested
        /// work items, then turns off the main form's timer.
        /// </summary>
        static void StartThread(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (_Action != null)
            {
                _Action.Invoke("");
                if (AppGlobals.Main != null)
                {
                    AppGlobals.Main.TimerEnabled = false;
                }
            }
        }

        /// <summary>
        /// Acts only while the worker is busy; work items already queued to the thread pool never
        /// read the worker's cancellation state, so they keep running.
        /// </summary>
        static void StopAll()
        {
            if (BackgroundWorker.IsBusy)
                BackgroundWorker.CancelAsync();
        }
    }
}
