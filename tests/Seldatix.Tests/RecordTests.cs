/*
 * xUnit tests, each run on fresh copies of the project files from ProjectTest. They check the
 * project list, account names and regions, and the template's region table. They also check the
 * Globals and Extensions helpers for addresses, numbers, text and web pages. Each test makes its
 * own inserts before reading the results back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Seldatix.Tests
{
    /// <summary>
    /// Projects, accounts and regions, and the helpers of Globals and Extensions.
    /// </summary>
    public class RecordTests : ProjectTest
    {
        [Fact]
        public void ProjectsAreRegisteredFoundRenamedAndDeleted()
        {
            Assert.True(ProjectManager.InsertProject(new ProjectManager.Project { ProjectName = "first", Path = FilePath("first.tampdb") }));
            Assert.True(ProjectManager.InsertProject(new ProjectManager.Project { ProjectName = "second", Path = FilePath("second.tampdb") }));
            // The collection is expected newest first, while GetProject with no name is expected
            // to give the project inserted first.
            Assert.Equal(new[] { "second", "first" }, ProjectManager.GetProjectCollection().Select(x => x.ProjectName));
            Assert.Equal("first", ProjectManager.GetProject().ProjectName);
            var first = ProjectManager.GetProject("first");
            Assert.Equal(FilePath("first.tampdb"), first.Path);
            Assert.Equal(DateTime.Now.Date, first.CreateDate.Date);
            // IsProjectExist gives 1 for a name that exists and 0 after it is deleted. GetProject
            // with an unknown name gives a record whose Id is 0, not null.
            Assert.Equal(1, ProjectManager.IsProjectExist("first"));
            first.ProjectName = "renamed";
            Assert.True(ProjectManager.UpdateProject(first));
            Assert.Equal("renamed", ProjectManager.GetProject(first.Id).ProjectName);
            ProjectManager.DeleteProject("renamed");
            Assert.Equal(0, ProjectManager.IsProjectExist("renamed"));
            Assert.Equal(0, ProjectManager.GetProject("renamed").Id);
        }

        [Fact]
        public void AccountRegionsAndTheirChangeDates()
        {
            var account = AccountManager.InsertAccountName(new AccountManager.Account { Name = "Guitar", Channel = new ChannelManager.Channel { URL = "UCGuitarDailyxxxxxxxxxxx" } });
            Assert.Equal("Renamed", AccountManager.SetAccountName(account, "Renamed").Name);
            Assert.Equal("Renamed", AccountManager.GetAccountSettings().Name);
            AccountManager.InsertAccountRegion(account.Id, 3);
            AccountManager.InsertAccountRegion(account.Id, 5);
            Assert.Equal(new[] { 3, 5 }, RegionManager.GetRegionCollectionByAccount(account.Id).Keys.OrderBy(x => x));

            Assert.True(AccountManager.InsertChangeRegion(new AccountManager.ChangeRegion { AccountId = account.Id, RegionID = 3, LastDatetime = DateTime.Now.AddDays(-2) }));
            // The second insert for region 3 returns false. Even so, the stored date is expected
            // to be today's, although the first insert passed a date two days back.
            Assert.False(AccountManager.InsertChangeRegion(new AccountManager.ChangeRegion { AccountId = account.Id, RegionID = 3, LastDatetime = DateTime.Now }));
            Dictionary<int, AccountManager.ChangeRegion> changes = AccountManager.GetChangeRegion(account.Id);
            Assert.Equal(DateTime.Now.Date, changes[3].LastDatetime.Date);
            AccountManager.DeleteChangeRegion(account.Id);
            Assert.Empty(AccountManager.GetChangeRegion(account.Id));
            AccountManager.DeleteAccountRegions(account.Id);
            Assert.Empty(RegionManager.GetRegionCollectionByAccount(account.Id));
        }

        [Fact]
        public void RegionsOfTheTemplate()
        {
            List<RegionManager.Region> regions = RegionManager.GetRegionCollection();
            Assert.Equal(Youtuber.YTCountryCode.Count, regions.Count);
            // Every template region has an id below 86, and its display name is its region name
            // with underscores turned into spaces.
            Assert.All(regions, x => Assert.True(x.RegionID < 86 && x.DisplayName == x.RegionName.Replace('_', ' ')));
            Assert.Equal("KR", RegionManager.GetRegionByDisplayName("South Korea").RegionCode);
            Assert.Equal("Argentina", RegionManager.GetRegionProperty(1).RegionName);
            // No region has id 86, so the lookup gives an empty region with id 0.
            Assert.Equal(0, RegionManager.GetRegionProperty(86).RegionID);
            Assert.Equal(regions.Count, RegionManager.GetProjectRegionCollection(Globals.WatchDog.ConnectionString).Count);
            RegionManager.InsertRegion();
            // InsertRegion is expected to add the whole region list again, so the count doubles
            // instead of skipping rows that already exist.
            Assert.Equal(2 * regions.Count, RegionManager.GetRegionCollection().Count);
        }

        [Fact]
        public void VideoAndChannelAddresses()
        {
            Assert.Equal("4V6FCaQLQVI", Globals.GetVideoIdFromURL("https://www.youtube.com/watch?v=4V6FCaQLQVI"));
            // Query parameters after the v value are dropped, and a youtu.be short link gives its
            // path as the id.
            Assert.Equal("Q0RpofPbx8s", Globals.GetVideoIdFromURL("https://www.youtube.com/watch?v=Q0RpofPbx8s&feature=iv&src_vid=x&annotation_id=annotation_1"));
            Assert.Equal("Wqjg5lPaKTY", Globals.GetVideoIdFromURL("https://youtu.be/Wqjg5lPaKTY"));
            Assert.Equal("UCGuitarDailyxxxxxxxxxxx", Globals.GetChannelString("https://www.youtube.com/channel/UCGuitarDailyxxxxxxxxxxx/videos"));
            Assert.Equal("guitardaily", Globals.GetChannelString("https://www.youtube.com/user/guitardaily/about"));
            Assert.Equal(string.Empty, Globals.GetChannelString("https://www.youtube.com/watch?v=4V6FCaQLQVI"));
        }

        [Fact]
        public void NumberAndTextHelpers()
        {
            var days = new List<DateTime> { new DateTime(2026, 1, 1), new DateTime(2026, 1, 3), new DateTime(2026, 1, 4) };
            // With views of 100, 160 and 220, the two steps of 60 average to 60, even though the
            // dates span three days. Lists of unequal length, or a list holding a 0, are expected
            // to give 0.
            Assert.Equal(60, Globals.CalculateDiffAverage(days, new List<long> { 100, 160, 220 }));
            Assert.Equal(0, Globals.CalculateDiffAverage(days, new List<long> { 100, 160 }));
            Assert.Equal(0, Globals.CalculateDiffAverage(days, new List<long> { 0, 160, 220 }));
            // Going from 200 to 250 is a 25 percent change; a start of 0 gives 0 instead of
            // dividing by zero.
            Assert.Equal(25, Globals.CalculateChange(200, 250));
            Assert.Equal(0, Globals.CalculateChange(0, 250));
            Assert.Equal("a_b_c", Globals.MakeFileName("a/b\0c"));
            Assert.Equal("a+b%26c", "a b&c".URLEncode());
            Assert.Equal("a b&c", "a+b%26c".URLDecode());
            // 730.485 days is two years of 365.2425 days, so TotalYears is expected to give
            // exactly 2.
            Assert.Equal(2, TimeSpan.FromDays(730.485).TotalYears());
            Assert.Equal(0, TimeSpan.Zero.TotalYears());
        }

        [Fact]
        public void WebPagesAreReadOrEmpty()
        {
            // The page served for the known channel contains its related-channels section. An
            // unknown channel is expected to give an empty string, not an exception.
            Assert.Contains("Related channels", Globals.GetWebPageData(Globals.YT_PAGE_URL + "channel/UCGuitarDailyxxxxxxxxxxx"));
            Assert.Equal(string.Empty, Globals.GetWebPageData(Globals.YT_PAGE_URL + "channel/UCnobodyxxxxxxxxxxxxxxxx"));
            // Through the stand-in as the proxy, a page of a host that no name server knows is read.
            Globals.UseProxies = true;
            Assert.Contains("Guitar Lesson", Globals.GetWebPageData("http://guitar.test/search?q=guitar+lesson", proxy: Globals.YT_PAGE_URL));
            // UseProxies is shared static state, so the test turns it back off.
            Globals.UseProxies = false;
        }
    }
}
