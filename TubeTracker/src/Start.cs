/*
 * Lets the user create a new project database, open a .tampdb file from disk, or pick an entry
 * from the recent projects list, then hands control to the main window. Every path that opens a
 * project first points Globals.WatchDog at the project file, then loads AppGlobals.Account from
 * AccountManager.GetAccountSettings, and then calls MoveNext, which shows Main and hides this
 * form. ShowProject fills the list from ProjectManager when the form loads and after each removal.
 * The list's second subitem holds the project name, which LoadMRU and DeleteProject read back.
 * Closing this form exits the application, so it is hidden rather than closed while Main runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using Seldatix;
using System.IO;

namespace TubeTracker
{
    /// <summary>
    /// Description of CreateProject.
    /// </summary>
    public partial class Start : Form
    {
        public Start()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }

        /// <summary>
        /// Also serves as the handler for the context menu's "Create new Project" item.
        /// </summary>
        void BtnCreateProjectClick(object sender, EventArgs e)
        {
            NewAccount();
        }

        public void NewAccount()
        {
            // The start form stays hidden while the dialogs are open. Each branch below that opens
            // no project calls Show to bring it back.
            Hide();
            NewProject newprojct = new NewProject();
            if (newprojct.ShowDialog(this) == DialogResult.OK)
            {
                // campaignName is used as the file name, the MRU entry, the project name and the
                // account name.
                string campaignName = newprojct.Newproject;

                string path = AppGlobals.GetAppDataPath();
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

                //Remove any special characters in the picked campaign name in order do not to fail the .tampdb file save method
                foreach (var withEscapeSequences in new[] { "https://", "http://", "www.", ".com", ".net", ".html", ".php", ".jsp", "~", "!", "@", "#", "$", "%", "^", "&", "*", "(", ")", "-", "_", "+", "|", "\\" }.Where(x => campaignName.Contains(x)))
                    campaignName = campaignName.Replace(withEscapeSequences, string.Empty);

                // After the loop, a name such as "my-show_2!" becomes "myshow2". The suggested
                // path is then the app data folder plus "myshow2.tampdb". Only the listed
                // substrings are removed.
                var filepath = Path.Combine(path, campaignName +".tampdb");
                // The user may change the folder or the name in the dialog. After OK the chosen
                // path is read back, but campaignName keeps the cleaned name, so the project name
                // and the file name can differ.
                saveFileDialog.FileName = filepath;
                saveFileDialog.Filter = "Tube Tracker (*.tampdb)|*.tampdb";
                saveFileDialog.DefaultExt = "tampdb";
                saveFileDialog.AddExtension = true;
                saveFileDialog.Title = "Save TubeTracker file";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    filepath = saveFileDialog.FileName;
                    // The template database is copied to give the new project its starting
                    // content.
                    string dbPathTemplate = AppGlobals.GetAppDir() + "\\data\\vidtrack.db";

                    // File.Copy without the overwrite flag throws when the target exists, so an
                    // existing file at the chosen path is deleted first.
                    if (File.Exists(filepath))
                    {
                        File.Delete(filepath);
                    }

                    File.Copy(dbPathTemplate, filepath);

                    // When AddToMRU returns false, no project is opened and the start form
                    // reappears below. The copied file stays on disk.
                    if (MRU.AddToMRU("/settings/mru", campaignName))
                    {
                        // The watchdog is set to the new file before any of the manager calls
                        // below.
                        Globals.WatchDog = new WatchDog(filepath);
                        

                        if (!string.IsNullOrEmpty(newprojct.ChannelURL))
                        {
                            // The project is registered before the channel lookup, which is why
                            // the not-found branch removes it again by campaignName.
                            ProjectManager.Project project = new ProjectManager.Project();
                            project.ProjectName = campaignName;
                            project.Path = filepath;
                            ProjectManager.InsertProject(project);

                            ChannelManager.Channel channelName = new ChannelManager.Channel();
                            // The URL is converted by GetChannelString and stored back, so the
                            // lookup and the saved Channel.URL both use the converted form.
                            newprojct.ChannelURL = Globals.GetChannelString(newprojct.ChannelURL);

                            ChannelManager.Channel data = new ChannelManager.Channel();
                            // Takes the first channel matching the converted URL; it is null when
                            // there is no match.
                            data = ChannelManager.GetChannel(newprojct.ChannelURL).FirstOrDefault();
                            // No channel has this URL: the project leaves the list again and the
                            // start form comes back.
                            if (data == null)
                            {
                                MessageBox.Show("No channel was found at this URL.", "Channel not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                ProjectManager.DeleteProject(campaignName);
                                Show();
                                return;
                            }

                            // The fetched statistics are copied into a new Channel, which is
                            // marked as the user's own channel.
                            channelName.URL = newprojct.ChannelURL;
                            channelName.Views = data.Views;
                            channelName.TotalVideo = data.TotalVideo;
                            channelName.Title = data.Title;
                            channelName.Subscriber = data.Subscriber;
                            channelName.PublishAt = data.PublishAt;
                            channelName.Owner = ChannelManager.Owner.MyChannel;

                            var account = AccountManager.InsertAccountName(new AccountManager.Account() { Name = campaignName, Channel = channelName });
                            // Each selected search option except the two worldwide entries is
                            // mapped to a region by its display name and linked to the account.
                            // When the returned account has an Id of zero or less, no region is
                            // linked.
                            foreach (var item in newprojct.SearchOption)
                            {
                                if (account.Id > 0)
                                {
                                    if (item.ToString() != "Youtube WorldWide" && item.ToString() != "Google WorldWide")
                                    {
                                        RegionManager.Region regionData = RegionManager.GetRegionByDisplayName(item);
                                        AccountManager.InsertAccountRegion(account.Id, regionData.RegionID);
                                    }
                                }
                            }

                            // The settings are reloaded after the insert so that MoveNext can use
                            // the new account's name for the window title.
                            AppGlobals.Account = AccountManager.GetAccountSettings();
                            MoveNext();
                            return;
                        }
                    }
                    // Reached when no channel URL was given or the MRU entry was not added; the
                    // copied file is kept, but no project is opened.
                    Show();
                }
                else
                {
                    // The save dialog was cancelled.
                    Show();
                    return;
                }
            }
            else
            {
                // The NewProject dialog was cancelled.
                Show();
            }
        }

        /// <summary>
        /// AppGlobals.Account must already be set, because the title reads its Name. This form is
        /// hidden rather than closed, because closing it would exit the application.
        /// </summary>
        void MoveNext()
        {
            AppGlobals.Main = new Main();
            AppGlobals.Main.Show();
            AppGlobals.Main.Text = AppGlobals.Account.Name + " TubeTracker";
            Hide();
        }

        void BtnCloseClick(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you really want to exit \"TubeTracker\" ?", "TubeTracker", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Close raises FormClosed, whose handler also calls Application.Exit.
                Close();
                Application.Exit();
            }
        }

        void CreateProjectLoad(object sender, EventArgs e)
        {
            ShowProject();
        }

        /// <summary>
        /// Rebuilds the list from scratch. The first column has zero width and carries only image
        /// index 0, so the visible text is the second subitem. count starts at 1, so rows 1, 3 and
        /// 5 get the darker colour and rows 2 and 4 get the lighter one.
        /// </summary>
        void ShowProject()
        {
            List<ProjectManager.Project> mru = ProjectManager.GetProjectCollection();
            int count = 1;

            listViewFiles.Items.Clear();

            foreach (var item in mru)
            {
                ListViewItem item_ = new ListViewItem();
                item_.ImageIndex = 0;
                item_.SubItems.Add(item.ProjectName);
                listViewFiles.Items.Add(item_);
                if (count % 2 == 0)
                {
                    item_.BackColor = System.Drawing.Color.FromArgb(39, 38, 70);
                }
                else item_.BackColor = System.Drawing.Color.FromArgb(33, 35, 60);

                count++;
            }
        }

        void BtnOpenSelectedClick(object sender, EventArgs e)
        {
            LoadMRU();
        }

        /// <summary>
        /// MultiSelect is off, so at most one item is selected. The project name comes from the
        /// second subitem, matching ShowProject.
        /// </summary>
        void LoadMRU()
        {
            if (listViewFiles.SelectedItems.Count > 0)
            {
                string projectcampaign = listViewFiles.SelectedItems[0].SubItems[1].Text;

                ProjectManager.Project project = ProjectManager.GetProject(projectcampaign);
                // An empty Path means no stored project was found under that name. In that case
                // the message is shown, but the list entry is not removed.
                if (!string.IsNullOrEmpty(project.Path))
                {
                    if (File.Exists(project.Path))
                    {
                        Globals.WatchDog = new WatchDog(project.Path);
                        AppGlobals.Account = AccountManager.GetAccountSettings();
                        long count = VideoManager.GetUserVideosCount();
                        MoveNext();
                        return;
                    }
                    else
                    {
                        MessageBox.Show("This file does not exist any longer. It will be deleted from the list.", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // The trimmed name is used for the deletion, unlike the lookup above.
                        ProjectManager.DeleteProject(projectcampaign.Trim());
                        ShowProject();
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("This file does not exist any longer. It will be deleted from the list.", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Please select a project.", "Select Project", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// A double-click behaves the same as the Open Selected button.
        /// </summary>
        void ListViewFilesDoubleClick(object sender, EventArgs e)
        {
            LoadMRU();
        }

        void Start_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing this form in any way ends the application.
            Application.Exit();
        }

        void BtnOpenProjectClick(object sender, EventArgs e)
        {
            OpenFileDialog opendialog = new OpenFileDialog();
            opendialog.Filter = opendialog.Filter = "Tube Tracker DB (*.tampdb)|*.tampdb";
            opendialog.DefaultExt = "tampdb";

            // The project name is taken from the file name and looked up. A known project opens
            // its stored Path, not the picked one. A known project whose file is missing is
            // removed. An unknown name is registered with the picked path.
            if (opendialog.ShowDialog() == DialogResult.OK)
            {
                string campaignpath = opendialog.FileName;
                var projectcampaign = string.Empty;
                // LastIndexOf returns -1 when there is no separator, so index becomes 0 and the
                // name starts at the beginning of the path.
                var index = campaignpath.LastIndexOf(Path.DirectorySeparatorChar) + 1;
                // Takes the file name from after the last directory separator up to its last dot, so
                // "C:\p\My.Show.tampdb" gives "My.Show" as the project name.
                projectcampaign = campaignpath.Substring(index, campaignpath.LastIndexOf('.') - index);

                ProjectManager.Project project = ProjectManager.GetProject(projectcampaign);
                if (!string.IsNullOrEmpty(project.Path))
                {
                    if (File.Exists(project.Path))
                    {
                        Globals.WatchDog = new WatchDog(project.Path);
                        AppGlobals.Account = AccountManager.GetAccountSettings();
                        MoveNext();
                        return;
                    }
                    else
                    {
                        // The stored path is missing, so the entry is removed and the list
                        // refreshed, even though a file was just picked.
                        MessageBox.Show("This file does not exist any longer. It will be deleted from the list.", "File missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ProjectManager.DeleteProject(projectcampaign.Trim());
                        ShowProject();
                        return;
                    }
                }
                else
                {
                    // For an unknown name, the watchdog points at the picked file before
                    // registration. It stays set when InsertProject returns false.
                    Globals.WatchDog = new WatchDog(campaignpath);

                    ProjectManager.Project project1 = new ProjectManager.Project();
                    project1.ProjectName = projectcampaign;
                    project1.Path = campaignpath;

                    if (ProjectManager.InsertProject(project1))
                    {

                        AppGlobals.Account = AccountManager.GetAccountSettings();
                        MoveNext();
                        return;
                    }

                    else
                        MessageBox.Show("This file does not open.", "File not Open", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }
        }

        void ListViewFilesMouseClick(object sender, MouseEventArgs e)
        {
            // The menu is built anew on each right-click and shown at the cursor. Its items route
            // to the same handlers as the buttons.
            if (e.Button == MouseButtons.Right)
            {
                System.Windows.Forms.ContextMenu Mymenu = new System.Windows.Forms.ContextMenu();

                Mymenu.MenuItems.Add("Create new Project", new System.EventHandler(BtnCreateProjectClick));
                // A MenuItem with the text "-" is drawn as a separator line.
                Mymenu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
                Mymenu.MenuItems.Add("Delete Project", new System.EventHandler(DeleteProject));
                Mymenu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
                Mymenu.MenuItems.Add("Open Project", new System.EventHandler(BtnOpenSelectedClick));
                Mymenu.Show(listViewFiles, new System.Drawing.Point(e.X, e.Y));
            }
        }

        void DeleteProject(object sender, EventArgs e)
        {
            // The two conditions together require exactly one selected item.
            if ((listViewFiles.SelectedItems.Count > 0) && listViewFiles.SelectedItems.Count == 1)
            {
                String projectname = listViewFiles.SelectedItems[0].SubItems[1].Text;
                // Nothing is deleted unless the user answers Yes.
                if (MessageBox.Show("Do you really want to Delete \"" + projectname + "\" ?", "Delete " + projectname, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    ProjectManager.Project project1 = ProjectManager.GetProject(projectname);

                    if (!string.IsNullOrEmpty(project1.Path))
                    {
                        if (File.Exists(project1.Path))
                        {
                            // The database file is deleted from disk before its list entry is
                            // removed. With an empty stored path, nothing happens and no message
                            // is shown.
                            File.Delete(project1.Path);
                            ProjectManager.DeleteProject(projectname.Trim());
                            ShowProject();
                            return;
                        }
                        else
                        {
                            // The file is already gone, so only the list entry is removed.
                            MessageBox.Show("This file does not exist any longer. It will be deleted from the list.", "File Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ProjectManager.DeleteProject(projectname.Trim());
                            ShowProject();
                        }
                    }
                }
            }
        }
    }
}
