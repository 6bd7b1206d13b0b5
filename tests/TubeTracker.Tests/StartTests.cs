/*
 * Drives the Start window through its project list and buttons. It registers projects directly or
 * by creating them through AppTest, then opens them by button, by double-click or from a file
 * dialog, and checks the handling of missing files and deletion. Projects are picked by the name
 * shown in the list's second column. Dispose is called within a test to close Main and clear
 * pending answers before Start is shown again.
 */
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
            // Each item's second column holds the project name.
            return Ui.Get(() => Ui.Field<ListView>(start, "listViewFiles").Items.Cast<ListViewItem>().Select(x => x.SubItems[1].Text).ToArray());
        }

        static void Select(Start start, string name)
        {
            // First throws if no listed project has that name.
            Ui.Run(() => Ui.Field<ListView>(start, "listViewFiles").Items.Cast<ListViewItem>().First(x => x.SubItems[1].Text == name).Selected = true);
        }

        [Fact]
        public void StartListsTheRegisteredProjects()
        {
            ProjectManager.InsertProject(new ProjectManager.Project { ProjectName = "first", Path = FilePath("first.tampdb") });
            ProjectManager.InsertProject(new ProjectManager.Project { ProjectName = "second", Path = FilePath("second.tampdb") });
            // Projects inserted first and then second are listed newest first.
            Assert.Equal(new[] { "second", "first" }, Listed(ShowStart()));
        }

        [Fact]
        public void CreatingAProjectOpensMainWithYourChannel()
        {
            Main main = CreateProject("My-Show", "France");
            // The hyphen is dropped from the project name and title, but the file keeps it.
            Assert.Equal("MyShow TubeTracker", Ui.Get(() => main.Text));
            Assert.True(File.Exists(FilePath("My-Show.tampdb")));
            Assert.Equal(FilePath("My-Show.tampdb"), ProjectManager.GetProject("MyShow").Path);
            Assert.Equal("Guitar Lessons Daily", AppGlobals.Account.Channel.Title);
            Assert.Equal(new[] { "FR" }, RegionManager.GetRegionCollectionByAccount(AppGlobals.Account.Id).Values.Select(x => x.RegionCode));
            // Creating the project has already fetched your channel's title and subscriber count.
            Assert.Equal(41000, ChannelManager.GetChannel(ChannelManager.Owner.MyChannel).Subscriber);
            // Dispose closes Main and clears the answer queue, so a second project can be created
            // from a fresh Start window in the same test.
            Dispose();
            CreateProject("Rock <3");
            // The recent list keeps creation order, and the space and < in Rock <3 stay as typed.
            Assert.Equal(new[] { "MyShow", "Rock <3" }, MRU.GetMRUFiles());
        }

        [Fact]
        public void AnUnknownChannelBringsBackTheStartWindow()
        {
            Start start = ShowStart();
            AnswerNewProject("Nobody", "https://www.youtube.com/channel/UCnobodyxxxxxxxxxxxxxxxx");
            // The unknown channel produces a message, and the OK answer dismisses it.
            Ui.AnswerMessage(DialogResult.OK);
            Ui.Run(() => Ui.Call(start, "BtnCreateProjectClick"));
            // Start returns with nothing registered and no Main opened.
            Assert.True(Ui.Get(() => start.Visible));
            Assert.Empty(Listed(start));
            Assert.Null(AppGlobals.Main);
        }
    
        /// <summary>
        /// A project is opened from the list by button or double-click, and an unknown file by
        /// the open dialog, which registers it under its file name.
        /// </summary>
        [Fact]
        public void ProjectsOpenFromTheListAndFromAFile()
        {
            CreateProject("Guitar");
            // Main must close before Start can open the project again.
            Dispose();
            Start start = ShowStart();
            Select(start, "Guitar");
            Ui.Run(() => Ui.Call(start, "BtnOpenSelectedClick"));
            Assert.Equal("Guitar TubeTracker", Ui.Get(() => AppGlobals.Main.Text));
            Dispose();
            start = ShowStart();
            Select(start, "Guitar");
            // A double-click on the selected item opens it too.
            Ui.Run(() => Ui.Call(start, "ListViewFilesDoubleClick"));
            Assert.True(Ui.Get(() => AppGlobals.Main.Visible));
            Dispose();

            // The copy's name contains a dot before the extension.
            File.Copy(FilePath("Guitar.tampdb"), FilePath("Copy.2.tampdb"));
            start = ShowStart();
            Ui.AnswerFile(FilePath("Copy.2.tampdb"));
            Ui.Run(() => Ui.Call(start, "BtnOpenProjectClick"));
            // The copy is registered as Copy.2, its file name without the final extension, while
            // Main keeps the copied project's title, Guitar.
            Assert.Equal(FilePath("Copy.2.tampdb"), ProjectManager.GetProject("Copy.2").Path);
            Assert.Equal("Guitar TubeTracker", Ui.Get(() => AppGlobals.Main.Text));
        }

        [Fact]
        public void AMissingProjectFileIsDroppedFromTheList()
        {
            // The project is registered, but its file is never created.
            ProjectManager.InsertProject(new ProjectManager.Project { ProjectName = "gone", Path = FilePath("gone.tampdb") });
            Start start = ShowStart();
            Select(start, "gone");
            Ui.AnswerMessage(DialogResult.OK);
            // Opening reports the missing file in a message, then removes the entry from the list.
            Ui.Run(() => Ui.Call(start, "BtnOpenSelectedClick"));
            Assert.Empty(Listed(start));
            Assert.Null(AppGlobals.Main);
        }

        [Fact]
        public void DeletingAProjectRemovesFileAndEntry()
        {
            CreateProject("Guitar");
            Dispose();
            Start start = ShowStart();
            Select(start, "Guitar");
            Ui.AnswerMessage(DialogResult.Yes);
            // DeleteProject is called with Ui.Call's default sender and EventArgs arguments.
            Ui.Run(() => Ui.Call(start, "DeleteProject"));
            // Deleting removes both the project file and its list entry.
            Assert.False(File.Exists(FilePath("Guitar.tampdb")));
            Assert.Empty(Listed(start));
        }
    }
}
