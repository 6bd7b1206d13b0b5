using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Seldatix;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TubeTracker.Tests
{
    /// <summary>
    /// Each test starts the way Program.Main does, with a fresh app data folder, and can create and
    /// open a project through the Start window as a user does.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "tubetracker-" + Guid.NewGuid().ToString("N"));

        protected AppTest()
        {
            Ui.Reset();
            Directory.CreateDirectory(Folder);
            if (Directory.Exists(AppGlobals.GetAppDataPath()))
            {
                Directory.Delete(AppGlobals.GetAppDataPath(), true);
            }
            Program.Prepare();
        }

        protected string FilePath(string name)
        {
            return Path.Combine(Folder, name);
        }

        protected static Start ShowStart()
        {
            return Ui.Get(() =>
            {
                AppGlobals.Start = new Start();
                AppGlobals.Start.Show();
                return AppGlobals.Start;
            });
        }

        /// <summary>
        /// Creates the project with NewProject and the save dialog, the way Start's button does,
        /// and waits until Main has opened and its daily refresh has fetched your channel.
        /// </summary>
        protected Main CreateProject(string name, params string[] regions)
        {
            Start start = ShowStart();
            AnswerNewProject(name, "https://www.youtube.com/channel/UCGuitarDailyxxxxxxxxxxx", regions);
            Ui.Run(() => Ui.Call(start, "BtnCreateProjectClick"));
            Ui.WaitFor(() => AppGlobals.Main != null && AppGlobals.Main.Visible && ChannelManager.GetChannel(ChannelManager.Owner.MyChannel).LatestVideoCheckDate == DateTime.Now.Date);
            return AppGlobals.Main;
        }

        /// <summary>
        /// Fills the next NewProject and keeps the save dialog's file in the test's folder.
        /// </summary>
        protected void AnswerNewProject(string name, string channel, params string[] regions)
        {
            Ui.Answer<NewProject>(form =>
            {
                Ui.Field<TextBox>(form, "txtName").Text = name;
                Ui.Field<TextBox>(form, "txtChannel").Text = channel;
                var list = Ui.Field<CheckedListBox>(form, "lstRegions");
                foreach (string region in regions)
                    list.SetItemChecked(list.Items.IndexOf(region), true);
                Ui.Field<Button>(form, "btnOK").PerformClick();
            });
            Ui.AnswerFile(FilePath(name + ".tampdb"));
        }

        /// <summary>
        /// Keyword "guitar lesson" with your video v007GuitarD and competitor v037ChordCo, added
        /// through the keyword tab's buttons.
        /// </summary>
        protected void AddKeywordWithVideos(Main main)
        {
            Ui.Answer<AddVideo>(form => Fill(form, "guitar lesson"));
            Ui.Run(() => Ui.Call(main, "btnAddUserKeyword_Click"));
            Ui.Answer<AddVideo>(form => Fill(form, "https://www.youtube.com/watch?v=v007GuitarD"));
            Ui.Run(() => Ui.Call(main, "btnAddUserVideo_Click"));
            Ui.Answer<AddVideo>(form => Fill(form, "https://youtu.be/v037ChordCo"));
            Ui.Run(() => Ui.Call(main, "btnAddCompVideo_Click"));
        }

        protected static void Fill(Form form, string text)
        {
            Ui.All(form).OfType<TextBox>().First().Text = text;
            Ui.Field<Button>(form, "btnOK").PerformClick();
        }

        protected static string Cell(DataGridView grid, int row, int column)
        {
            return Ui.Get(() => grid.Rows[row].Cells[column].Value?.ToString());
        }

        protected static T Control<T>(Main main, string name)
        {
            return Ui.Field<T>(main, name);
        }

        public void Dispose()
        {
            // The passes of Task that the last step started report to Main until they end.
            System.Threading.Thread.Sleep(1000);
            Ui.Reset();
            Ui.Run(() =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(x => x is Main || x is Start).ToList())
                {
                    if (form is Main)
                    {
                        typeof(Main).GetField("_Isclose", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, false);
                        form.Close();
                    }
                    else
                    {
                        form.Hide();
                    }
                }
            });
            AppGlobals.Main = null;
            SQLiteConnection.ClearAllPools();
        }
    }
}
