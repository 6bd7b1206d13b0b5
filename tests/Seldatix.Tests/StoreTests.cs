/*
 * xUnit tests, run on fresh project files from ProjectTest, of the stores behind the
 * keyword-video, video-tab, channel and keyword screens. Counts moves a video's stats onto an
 * earlier day, so that one test can build several days of rows. Rows that the managers write only
 * for today are added by hand with Sql and Day. Each test inserts parents before children and then
 * reads back totals and day-to-day changes; several tests also export CSV files and check them
 * line by line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Seldatix.Tests
{
    /// <summary>
    /// The video, channel and keyword records the program's tabs rest on, kept day by day.
    /// </summary>
    public class StoreTests : ProjectTest
    {
        /// <summary>
        /// Changes and returns the same record, setting AddOn to midnight a given number of days
        /// back along with the three counts.
        /// </summary>
        static VideoManager.Video Counts(VideoManager.Video video, int daysAgo, long views, long likes, long comments)
        {
            video.AddOn = DateTime.Now.Date.AddDays(-daysAgo);
            video.ViewCount = views;
            video.NumLikes = likes;
            video.CommentCount = comments;
            return video;
        }

        [Fact]
        public void KeywordVideoStoreKeepsDailyChanges()
        {
            var own = VideoManager.AddVideo(new VideoManager.Video { VideoID = "v007GuitarD", Title = "Own", owner = VideoManager.Owner.Yours });
            var rival = VideoManager.AddVideo(new VideoManager.Video { VideoID = "v037ChordCo", Title = "Rival", owner = VideoManager.Owner.Yours, ParentID = own.ID });
            // Adding the same video id under the same parent is expected to give back the existing
            // row's ID, not a new row.
            Assert.Equal(rival.ID, VideoManager.AddVideo(new VideoManager.Video { VideoID = "v037ChordCo", ParentID = own.ID }).ID);
            VideoManager.AddVideoStats(Counts(own, 2, 100, 10, 1));
            VideoManager.AddVideoStats(Counts(own, 1, 150, 12, 2));
            VideoManager.AddVideoStatsforSelf(Counts(own, 5, 230, 20, 2));
            VideoManager.AddVideoStatsforSelf(Counts(rival, 0, 50, 5, 5));

            var video = VideoManager.GetVideo(own.ID);
            // The expected values trace as follows. Views: 230 − 150 = 80, against 150 − 100 = 50
            // the day before, so the change of the change is 30. Likes: 20 − 12 = 8 against 12 −
            // 10 = 2, giving 6. Comments: 2 − 2 = 0 against 2 − 1 = 1, giving −1.
            Assert.Equal(new long[] { 230, 80, 30, 8, 6, 0, -1 }, new[] { video.ViewCount, video.ChangeViews, video.ChangeViewsDiff, video.ChangeLikes, video.ChangeLikesDiff, video.ChangeComments, video.ChangeCommentsDiff });
            // LastChecked and the last row's AddOn are expected to be today, although Counts set
            // AddOn five days back for the self-stats call.
            Assert.Equal(DateTime.Now.Date, video.LastChecked);
            Assert.Equal(DateTime.Now.Date, VideoManager.GetLastVideo(own.ID).AddOn);
            // The count is expected to be 1, although both rows were added with owner Yours; only
            // the rival has a ParentID.
            Assert.Equal(1, VideoManager.GetUserVideosCount());
            // Given a parent id, the Competitor query is expected to give that parent's children,
            // even ones added as Yours. Given the third argument, the Yours query gives that one
            // video.
            Assert.Equal(new[] { rival.ID }, VideoManager.GetVideosCollection(VideoManager.Owner.Competitor, own.ID, 0).Select(x => x.ID));
            Assert.Equal(new[] { own.ID }, VideoManager.GetVideosCollection(VideoManager.Owner.Yours, 0, own.ID).Select(x => x.ID));

            var chart = VideoManager.GetVideosChart(own.ID, 7, true);
            // The own video's three daily rows chart as changes of 80, 50 and 0, newest first. The
            // oldest row has no earlier day to compare with.
            Assert.Equal(new long[] { 80, 50, 0 }, chart.Where(x => x.VideoID == own.ID).Select(x => x.ChangeViews));
            // In chart rows, VideoID holds the record's numeric ID, not the YouTube id.
            Assert.Contains(chart, x => x.Id == rival.ID && x.VideoID == rival.ID);
            // With one day and the flag false, a single row is expected.
            Assert.Single(VideoManager.GetVideosChart(own.ID, 1, false));

            VideoManager.DeleteParentChildVideo(own.ID);
            // Deleting the parent is expected to remove its child row as well, which leaves the
            // keyword-video store empty.
            Assert.Empty(VideoManager.GetAllKeywordVideoCollection);
        }

        [Fact]
        public void MissingRowsGiveEmptyRecords()
        {
            // A lookup by an id or name with no row is expected to give an empty record with null
            // strings or a 0 id, or an empty collection or string, not null or an exception.
            Assert.Null(VideoManager.GetVideo(42).VideoID);
            Assert.Equal(0, VideoManager.GetLastVideo(42).ID);
            Assert.Null(VideoManager.GetVideoTab(42).VideoID);
            Assert.Null(ChannelManager.GetChannelByid(42).URL);
            Assert.Null(ChannelManager.GetChannel(ChannelManager.Owner.MyChannel).URL);
            Assert.Empty(ChannelManager.GetChannel("nosuchuser"));
            Assert.Equal(string.Empty, ChannelManager.GetChannelIdFromUserName("nosuchuser"));
            Assert.Equal(0, KeywordManager.GetKeyword(KeywordManager.KeyowrdBY.ID, 42).ID);
        }

        [Fact]
        public void VideoTabStoreIsSeparateAndExports()
        {
            // The video-tab store is filled from the records Youtuber fetches, and it is kept
            // apart from the keyword-video store, which stays empty.
            var own = VideoManager.AddVideoTabStats(Youtuber.GetVideo("v007GuitarD"));
            var rivals = Youtuber.GetRelatedVideos("v007GuitarD", own.ID).Take(2).ToList();
            rivals.ForEach(x => VideoManager.AddVideoTabStats(x));
            // A row one day back at 881000 views, set against today's fetched 881570, gives the
            // change of 570 that is checked below and in the export.
            VideoManager.AddVideoTabStats(Counts(VideoManager.GetVideoTab(own.ID), 1, 881000, 1, 1));
            Assert.Empty(VideoManager.GetAllKeywordVideoCollection);
            // The own video and two related ones make three records; the extra day of stats adds
            // no record.
            Assert.Equal(3, VideoManager.GetAllVideoTabCollection.Count);
            Assert.Equal(new[] { own.ID }, VideoManager.GetAllSelfVideoTAbCollection.Select(x => x.ID));
            Assert.Equal(rivals[0].ID, VideoManager.IsVideoTabExist(rivals[0].VideoID, own.ID));
            // The lookup works per parent, so the same video id under parent 0 is not found.
            Assert.Equal(0, VideoManager.IsVideoTabExist(rivals[0].VideoID, 0));
            Assert.Equal(570, VideoManager.GetVideoTab(own.ID).ChangeViews);
            Assert.Equal(DateTime.Now.Date.AddDays(-0), VideoManager.GetLastVideoTab(own.ID).AddOn);
            Assert.Contains(VideoManager.GetVideosTabChart(own.ID, 7, true), x => x.VideoID == own.ID && x.ChangeViews == 570);
            Assert.Contains(VideoManager.GetVideosTabChart(own.ID, 7, true), x => x.parentid == own.ID);

            VideoManager.ExportCompetitionVideos(FilePath("videos.csv"), own.ID, own.ID);
            string[] lines = File.ReadAllLines(FilePath("videos.csv"));
            Assert.Equal(4, lines.Length);
            // The own video's line gives its title, watch address, channel, views and change of
            // views.
            Assert.StartsWith("Guitar Lesson part 7,https://www.youtube.com/watch?v=v007GuitarD,Guitar Lessons Daily,881570,570", lines[1]);

            VideoManager.DeletetabVideo(rivals[0].ID);
            // Deleting one rival by its ID leaves the other as the parent's only competitor.
            // Deleting the parent then clears the whole tab store.
            Assert.Single(VideoManager.GetVideosTabCollection(VideoManager.Owner.Competitor, own.ID, 0));
            VideoManager.DeleteParentTabChildVideo(own.ID);
            Assert.Empty(VideoManager.GetAllVideoTabCollection);
        }

        [Fact]
        public void AccountKeepsItsOwnChannel()
        {
            var channel = ChannelManager.GetChannel(Globals.GetChannelString("https://www.youtube.com/channel/UCGuitarDailyxxxxxxxxxxx/videos")).Single();
            channel.Owner = ChannelManager.Owner.MyChannel;
            var account = AccountManager.InsertAccountName(new AccountManager.Account { Name = "Guitar", Channel = channel });
            Assert.True(account.Id > 0);
            Assert.Equal("Guitar Lessons Daily", account.Channel.Title);
            Assert.True(account.Channel.ID > 0);
            // A second account insert is expected to give back the first account's Id, not a new
            // one.
            Assert.Equal(account.Id, AccountManager.InsertAccountName(new AccountManager.Account { Name = "Other" }).Id);
            Assert.True(AccountManager.InsertAccountRegion(account.Id, RegionManager.GetRegionByDisplayName("United States").RegionID));
            // The same region for the same account a second time is refused with false.
            Assert.False(AccountManager.InsertAccountRegion(account.Id, RegionManager.GetRegionByDisplayName("United States").RegionID));
            Assert.Equal("US", RegionManager.GetRegionCollectionByAccount(account.Id).Values.Single().RegionCode);
        }

        [Fact]
        public void ChannelStatisticsAreFetchedDailyAndCharted()
        {
            var reported = new List<string>();
            // The handler records each event as index/total and channel title, so the test can
            // check both the order and the count of progress calls.
            ChannelManager.ProgressbarHandler progress = (i, total, name) => reported.Add(i + "/" + total + " " + name);
            var channels = new List<ChannelManager.Channel>
            {
                new ChannelManager.Channel { URL = "UCGuitarDailyxxxxxxxxxxx", Owner = ChannelManager.Owner.MyChannel },
                new ChannelManager.Channel { URL = "UCFretWizardxxxxxxxxxxxx", Owner = ChannelManager.Owner.Competitor }
            };
            ChannelManager.Progressbar += progress;
            ChannelManager.InsertorUpdateChannel(channels, true, true);
            ChannelManager.Progressbar -= progress;
            Assert.Equal(new[] { "1/2 Guitar Lessons Daily", "2/2 Fret Wizard" }, reported);
            // Yesterday's row is written by hand, because the manager stores only today's figures.
            Sql("INSERT INTO channelstats(channelid, statdate, views, subscribers, videos) VALUES(@id, @day, 14000000, 319000, 15)",
                new Dictionary<string, object> { { "id", channels[1].ID }, { "day", Day(1) } });

            var fret = ChannelManager.GetChannelByid(channels[1].ID);
            // The changes are today's figures minus yesterday's: 15,000,000 − 14,000,000 =
            // 1,000,000 views, 320,000 − 319,000 = 1,000 subscribers, and 16 − 15 = 1 video.
            Assert.Equal(new long[] { 15000000, 320000, 16, 1000000, 1000, 1 }, new[] { fret.Views, fret.Subscriber, fret.TotalVideo, fret.ChangeViews, fret.ChangeSubscriber, fret.ChangeVideos });
            Assert.Equal(DateTime.Now.Date, fret.LatestVideoCheckDate);
            Assert.Equal("Guitar Lessons Daily", ChannelManager.GetChannel(ChannelManager.Owner.MyChannel).Title);
            var chart = ChannelManager.GetChannelsChart(8);
            // Over eight days, the competitor's series has today's change of 1,000,000 and 0 for
            // yesterday, which has no earlier row.
            Assert.Equal(new long[] { 1000000, 0 }, chart.Single(x => x.Title == "Fret Wizard").Rank.Select(x => x.ChangeViews));

            ChannelManager.ExportChannel(FilePath("channels.csv"));
            // The columns are title, address, owner, videos, change in videos, views, change in
            // views, subscribers and change in subscribers.
            Assert.Contains("Fret Wizard,https://www.youtube.com/channel/UCFretWizardxxxxxxxxxxxx,Competitor,16,1,15000000,1000000,320000,1000", File.ReadAllLines(FilePath("channels.csv")));

            ChannelManager.DeleteChannel(channels[1].ID);
            Assert.Single(ChannelManager.GetAllChannelCollection);
        }

        /// <summary>
        /// An own keyword with its video, and a competitor row under it, ranked yesterday and today,
        /// yesterday in the US, today in two regions.
        /// </summary>
        [Fact]
        public void KeywordRanksAndTheirChanges()
        {
            RegionManager.Region us = RegionManager.GetRegionByDisplayName("United States");
            var account = AccountManager.InsertAccountName(new AccountManager.Account { Name = "Guitar", Channel = new ChannelManager.Channel { URL = "UCGuitarDailyxxxxxxxxxxx" } });
            RegionManager.Region argentina = RegionManager.GetRegionByDisplayName("Argentina");
            AccountManager.InsertAccountRegion(account.Id, us.RegionID);
            AccountManager.InsertAccountRegion(account.Id, argentina.RegionID);
            var video = VideoManager.AddVideo(new VideoManager.Video { VideoID = "v007GuitarD", URL = "v007GuitarD", Title = "Guitar Lesson part 7", owner = VideoManager.Owner.Yours });
            VideoManager.AddVideoStatsforSelf(Counts(video, 0, 881570, 1, 1));
            var keyword = KeywordManager.InsertKeyword(new KeywordManager.Keyword { Name = "guitar lesson", Owner = KeywordManager.Owner.Self, VideoID = video.ID });
            // The rival shares the keyword's name and sits under it through ParentID.
            var rival = KeywordManager.InsertKeyword(new KeywordManager.Keyword { Name = "guitar lesson", Owner = KeywordManager.Owner.Self, VideoID = 99, ParentID = keyword.ID });
            Sql("INSERT INTO keywordrank(keywordid, rankdate, ytrank, gorank) VALUES(@id, @day, 9, 4)", new Dictionary<string, object> { { "id", keyword.ID }, { "day", Day(1) } });
            // This copies every keywordrank row, which at this point is only yesterday's row for
            // the keyword.
            Sql("INSERT INTO keywordregion(keywordrankid, region, rank) SELECT keywordrankid, @region, 4 FROM keywordrank", new Dictionary<string, object> { { "region", us.RegionID } });
            KeywordManager.InsertKeywordRank(new KeywordManager.KeywordRank { KeywordID = rival.ID, YTRank = 5, GORank = 5 });
            var rank = KeywordManager.InsertKeywordRank(new KeywordManager.KeywordRank { KeywordID = keyword.ID, YTRank = 1, GORank = 3 });
            KeywordManager.InsertKeywordRegion(new KeywordManager.RegionRank { KeywordRankID = rank.ID, RegionID = argentina.RegionID, Rank = 5 });
            Assert.True(KeywordManager.InsertKeywordRegion(new KeywordManager.RegionRank { KeywordRankID = rank.ID, RegionID = us.RegionID, Rank = 2 }));
            // The first US rank returns true. This second rank for the same rank row is expected
            // to replace it, since the US rank read back is 1.
            KeywordManager.InsertKeywordRegion(new KeywordManager.RegionRank { KeywordRankID = rank.ID, RegionID = us.RegionID, Rank = 1 });

            // Only keywords without a parent are listed, so the rival is absent.
            var stored = KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, int.MaxValue).Single();
            Assert.Equal(new[] { keyword.ID, 1, 3, 1 }, new[] { stored.ID, stored.KeyWordRank.YTRank, stored.KeyWordRank.GORank, stored.KeyWordRank.RegionRanks.Single(x => x.RegionID == us.RegionID).Rank });
            // Argentina has no earlier rank, so its change is 0. The US went from 4 to 1, giving 1
            // − 4 = −3, so a rise in rank shows as a negative change.
            Assert.Equal(new[] { 0, -3 }, stored.KeyWordRank.RegionRanks.OrderBy(x => x.RegionID).Select(x => x.ChangeRank));
            Assert.Equal(new[] { rival.ID }, KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, int.MaxValue, keyword.ID, keyword.ID).Select(x => x.ID));
            var history = KeywordManager.GetKeywordRank(new List<int> { rival.ID, keyword.ID }, 7);
            // The first history entry is expected to be the keyword: YouTube 1 − 9 = −8 and Google
            // 3 − 4 = −1. The rival, ranked only today, has a change of 0.
            Assert.Equal(new[] { -8, -1 }, new[] { history[0].ChangeYTRank, history[0].ChangeGORank });
            Assert.Equal(0, history.Single(x => x.KeywordID == rival.ID).ChangeYTRank);
            Assert.Equal(rival.ID, KeywordManager.GetLastKeywordID());
            Assert.Equal(2, KeywordManager.GetkeywordCount(KeywordManager.Owner.Self));
            Assert.Equal("guitar lesson", KeywordManager.GetKeywordNameOnly(keyword.ID));
            Assert.Equal(keyword.ID, KeywordManager.GetKeyword(KeywordManager.KeyowrdBY.ID, keyword.ID).ID);
            Assert.Equal(rival.ID, KeywordManager.GetKeyword(KeywordManager.KeyowrdBY.Name, 0, "guitar lesson").ID);
            // Together, the two calls are expected to give two names.
            Assert.Equal(2, KeywordManager.GetKeywordName(KeywordManager.Owner.Self, 0).Count + KeywordManager.GetKeywordName(KeywordManager.Owner.Self, keyword.ID).Count);

            KeywordManager.ExportKeywords(FilePath("keywords.csv"));
            // The header has one column for each of the account's regions. The row gives the
            // keyword, its video, the views, a change of 0, world ranks of 1 and 3, then Argentina
            // 5 and United States 1.
            Assert.Equal(new[] { "Keyword,Video Title,Video URL,Total Views,Change Change,Youtube WordWide,Google WordWide,Argentina,United States",
                "guitar lesson,Guitar Lesson part 7,https://www.youtube.com/watch?v=v007GuitarD,881570,0,1,3,5,1" }, File.ReadAllLines(FilePath("keywords.csv")));

            KeywordManager.DeleteKeyword(rival.ID);
            // Deleting by the video's ID with 0 is expected to remove the remaining keyword tied
            // to that video.
            KeywordManager.DeleteKeyword(video.ID, 0);
            Assert.Equal(0, KeywordManager.GetkeywordCount(KeywordManager.Owner.Self));
        }

        [Fact]
        public void CompetitionKeywordsExportWithTheirVideos()
        {
            var video = VideoManager.AddVideo(new VideoManager.Video { VideoID = "v037ChordCo", URL = "v037ChordCo", Title = "Chords", owner = VideoManager.Owner.Competitor });
            VideoManager.AddVideoStatsforSelf(Counts(video, 0, 500, 1, 1));
            var keyword = KeywordManager.InsertKeyword(new KeywordManager.Keyword { Name = "guitar chords", Owner = KeywordManager.Owner.Competition, VideoID = video.ID });
            KeywordManager.InsertKeywordRank(new KeywordManager.KeywordRank { KeywordID = keyword.ID, YTRank = 0, GORank = 7 });
            Assert.Equal(1, KeywordManager.GetkeywordCount(KeywordManager.Owner.Competition));

            KeywordManager.ExportCompetitionKeywords(FilePath("competition.csv"), keyword.ID, 0);
            // A YouTube rank of 0 is exported as "Not in top 100", while the Google rank of 7 is
            // written as it is.
            Assert.Equal("guitar chords,Chords,https://www.youtube.com/watch?v=v037ChordCo,500,0,Not in top 100,7", File.ReadAllLines(FilePath("competition.csv")).Single(x => x.StartsWith("guitar chords")));
        }
    }
}
