using System.IO;
using System.Linq;
using System.Windows.Forms;
using Seldatix;
using Xunit;

namespace TubeTracker.Tests
{
    public class StartTests : AppTest
    {
        static string[] Listed(Start start)
        {
            return Ui.Get(() => Ui.Field<ListView>(start, "listViewFiles").Items.Cast<ListViewItem>().Select(x => x.SubItems[1].Text).ToArray());
        }

        static void Select(Start start, string name)
        {
            Ui.Run(() => Ui.Field<ListView>(start, "listViewFiles").Items.Cast<ListViewItem>().First(x => x.SubItems[1].Text == name).Selected = true);
        }

        [Fact]
        public void StartListsTheRegisteredProjects()
        {
            ProjectManager.InsertProject(new ProjectManager.Project { ProjectName = "first", Path = FilePath("first.tampdb") });
            ProjectManager.InsertProject(new ProjectManager.Project { ProjectName = "second", Path = FilePath("second.tampdb") });
            Assert.Equal(new[] { "second", "first" }, Listed(ShowStart()));
        }

        [Fact]
        public void CreatingAProjectOpensMainWithYourChannel()
        {
            Main main = CreateProject("My-Show", "France");
            Assert.Equal("MyShow TubeTracker", Ui.Get(() => main.Text));
            Assert.True(File.Exists(FilePath("My-Show.tampdb")));
            Assert.Equal(FilePath("My-Show.tampdb"), ProjectManager.GetProject("MyShow").Path);
            Assert.Equal("Guitar Lessons Daily", AppGlobals.Account.Channel.Title);
            Assert.Equal(new[] { "FR" }, RegionManager.GetRegionCollectionByAccount(AppGlobals.Account.Id).Values.Select(x => x.RegionCode));
            Assert.Equal(41000, ChannelManager.GetChannel(ChannelManager.Owner.MyChannel).Subscriber);
        }
    }
}
