/*
 * Checks the Youtuber, Google and RelatedChannelManager look-ups against the search data described
 * on the class. The areas covered are keyword ranks across result pages and regions, single and
 * batched video records, related videos and their owner, upload imports, related search words, and
 * the related-channel crawl with its stored route. Each test calls the static members directly. It
 * asserts on the values and lists they return, or on the rows they leave in the project database.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Seldatix.Tests
{
    /// <summary>
    /// Look-ups against the stand-in API: "guitar lesson" has 62 results worldwide, v007GuitarD is
    /// the first, v050FretWiz the 52nd; in the US 53, v053FretWiz the 51st, v003GuitarD not shown.
    /// </summary>
    public class YoutuberTests : ProjectTest
    {
        [Fact]
        public void RanksFollowResultPagesPastFifty()
        {
            // GetYoutubeKeywordRank takes the keyword before the video id, while GetRank takes the
            // video id first. 52 lies past the first fifty results, so the worldwide rank can only
            // come from a later result page.
            Assert.Equal(52, Youtuber.GetYoutubeKeywordRank("guitar lesson", "v050FretWiz", "", ""));
            // The US search also puts v007GuitarD first; here the last argument is a single space
            // rather than the empty string used above.
            Assert.Equal(1, Youtuber.GetRank("v007GuitarD", "guitar lesson", "US", " "));
            // 51 is again one past the first fifty results, this time within the US results.
            Assert.Equal(51, Youtuber.GetRank("v053FretWiz", "guitar lesson", "US", " "));
        }

        [Fact]
        public void VideoMissingFromResultsRanksZero()
        {
            // A video the US results do not list ranks 0 rather than throwing, through either
            // look-up, and an empty video id also ranks 0.
            Assert.Equal(0, Youtuber.GetRank("v003GuitarD", "guitar lesson", "US", " "));
            Assert.Equal(0, Youtuber.GetYoutubeKeywordRank("guitar lesson", "v003GuitarD", "US", ""));
            Assert.Equal(0, Youtuber.GetRank("", "guitar lesson", "US", ""));
        }

        [Fact]
        public void GetVideoReadsSnippetAndStatistics()
        {
            // 881570 is the view count that Main's keyword grid shows as 881,570 and that the
            // keyword export writes unformatted.
            VideoManager.Video video = Youtuber.GetVideo("v007GuitarD");
            Assert.Equal("Guitar Lesson part 7", video.Title);
            Assert.Equal("Guitar Lessons Daily", video.ChannelTitle);
            Assert.Equal(881570, video.ViewCount);
            Assert.True(video.NumLikes > 0 && video.CommentCount > 0);
        }

        [Fact]
        public void UnknownVideoGivesEmptyRecord()
        {
            // An unknown id still returns a record, with VideoID left null, so callers must test
            // the field and not the reference.
            Assert.Null(Youtuber.GetVideo("nosuchvideo").VideoID);
            Assert.Empty(Youtuber.GetVideosStats(new List<VideoManager.Video>()));
        }

        [Fact]
        public void GetVideosStatsFillsEveryBatchOfFifty()
        {
            // With parent 0 the related list gives 50 ids. Doubling it makes 100 entries, repeats
            // included, so GetVideosStats has to fill more than one batch of fifty, and the second
            // copy of each id must come back filled too.
            var ids = Youtuber.GetRelatedVideos("v007GuitarD", 0).Select(x => x.VideoID).ToList();
            var videos = ids.Concat(ids).Select(x => new VideoManager.Video { VideoID = x }).ToList();
            Assert.True(videos.Count > 50);
            Assert.All(Youtuber.GetVideosStats(videos), x => Assert.True(x.ViewCount > 0 && x.Title.Length > 0));
        }

        [Fact]
        public void RelatedVideosBelongToTheParent()
        {
            // The parent id passed in is set on each related video and decides its owner: 5 gives
            // Competitor and 0 gives Yours. The source video itself is left out of the 50.
            List<VideoManager.Video> related = Youtuber.GetRelatedVideos("v007GuitarD", 5);
            Assert.Equal(50, related.Count);
            Assert.DoesNotContain(related, x => x.VideoID == "v007GuitarD");
            Assert.All(related, x => Assert.True(x.ParentID == 5 && x.owner == VideoManager.Owner.Competitor && x.ViewCount > 0));
            Assert.All(Youtuber.GetRelatedVideos("v007GuitarD", 0), x => Assert.Equal(VideoManager.Owner.Yours, x.owner));
        }

        [Fact]
        public void SaveVideosForUserImportsAllUploads()
        {
            // Importing by user name and then by the same channel's id leaves 14 videos, so the
            // second import adds no duplicates. Imported uploads carry ParentID 0.
            Youtuber.SaveVideosForUser("guitardaily");
            List<VideoManager.Video> videos = VideoManager.GetAllKeywordVideoCollection;
            Assert.Equal(14, videos.Count);
            Assert.All(videos, x => Assert.True(x.VideoID.EndsWith("GuitarD") && x.ViewCount > 0 && x.ParentID == 0));
            Youtuber.SaveVideosForUser("UCGuitarDailyxxxxxxxxxxx");
            Assert.Equal(14, VideoManager.GetAllKeywordVideoCollection.Count);
        }

        [Fact]
        public void ClueWordsAreTheRelatedSearches()
        {
            // The related searches come back as entries whose Keyword never equals the query
            // itself; a query with no related searches gives an empty list.
            List<string> words = Google.GetClueWords("guitar lesson").Select(x => x.Keyword).ToList();
            Assert.Contains("guitar chords", words);
            Assert.DoesNotContain("guitar lesson", words);
            Assert.Empty(Google.GetClueWords("zzzz"));
        }

        [Fact]
        public void RelatedChannelsAreCrawledStoredAndResumed()
        {
            // Each item's own Title and URL differ from its Channel's. The first item bears the
            // starting channel's title, and the fifth item's URL is the first item's channel.
            var first = RelatedChannelManager.GetRelatedChannel("UCGuitarDailyxxxxxxxxxxx", 5).ToList();
            Assert.Equal(new[] { "UCStringTheoryxxxxxxxxxx", "UCChordCornerxxxxxxxxxxx", "UCFretWizardxxxxxxxxxxxx", "UCGuitarDailyxxxxxxxxxxx", "UCPianoPalxxxxxxxxxxxxxx" },
                first.Select(x => x.Channel.URL));
            Assert.Equal("Guitar Lessons Daily", first[0].Title);
            Assert.Equal("UCStringTheoryxxxxxxxxxx", first[4].URL);
            // Repeating the crawl with the same limit yields the same channels in the same order
            // and still leaves a single routechannel row, so the route is not stored a second
            // time.
            var again = RelatedChannelManager.GetRelatedChannel("UCGuitarDailyxxxxxxxxxxx", 5).ToList();
            Assert.Equal(first.Select(x => x.Channel.URL), again.Select(x => x.Channel.URL));
            Assert.Equal(1L, DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, "SELECT COUNT(*) FROM routechannel"));
            // The channels left unchecked when the list was full are crawled by a run with room.
            Assert.Equal("UCDrumDenxxxxxxxxxxxxxxx", RelatedChannelManager.GetRelatedChannel("UCGuitarDailyxxxxxxxxxxx", 6).Last().Channel.URL);
        }

        [Fact]
        public void ChannelPageOfUnknownChannelGivesNoRelated()
        {
            // Both an unknown channel id and an empty id give an empty list rather than an error.
            Assert.Empty(RelatedChannelManager.GetChannelsFromURL("UCnobodyxxxxxxxxxxxxxxxx"));
            Assert.Empty(RelatedChannelManager.GetChannelsFromURL(""));
        }
    }
}
