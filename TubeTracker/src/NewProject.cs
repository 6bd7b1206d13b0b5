/*
 * Collects a project name, your channel URL and the rankings to track. The two worldwide entries
 * come first and are checked by default, followed by regions read from the template database. Save
 * only validates and keeps the trimmed channel URL; it stores nothing itself. The choices are read
 * afterwards through Newproject, ChannelURL and SearchOption.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Seldatix;

namespace TubeTracker
{
    /// <summary>
    /// Asks for the new project's name, your channel and the regions to track.
    /// </summary>
    public class NewProject : DialogForm
    {
        readonly TextBox txtName;
        readonly TextBox txtChannel;
        readonly CheckedListBox lstRegions;

        public NewProject()
        {
            SetText("Create New Project", "Name the project, give your channel's address and pick the rankings to track.");
            ClientSize = new System.Drawing.Size(520, 420);
            txtName = AddRow("Project name", new TextBox { Name = "txtName" });
            txtChannel = AddRow("Your channel URL", new TextBox { Name = "txtChannel" });
            lstRegions = AddRow("Track", new CheckedListBox { Name = "lstRegions", Height = 250, CheckOnClick = true });
            lstRegions.Items.Add("Youtube WorldWide", true);
            lstRegions.Items.Add("Google WorldWide", true);
            // The connection string points at the template file in the data folder under the app
            // directory.
            string template = "Data Source = " + AppGlobals.GetAppDir() + "\\data\\" + AppGlobals.FILE_TEMPLATE + ";Version = 3;";
            foreach (RegionManager.Region region in RegionManager.GetProjectRegionCollection(template))
            {
                lstRegions.Items.Add(region.DisplayName);
            }
        }

        /// <summary>
        /// Read live from the box, so it reflects the current text whether or not Save succeeded.
        /// </summary>
        public string Newproject { get { return txtName.Text.Trim(); } }

        /// <summary>
        /// Set only by a Save that passes both checks; it is null before that.
        /// </summary>
        public string ChannelURL { get; set; }

        /// <summary>
        /// The checked display texts in list order, including either worldwide entry when it is
        /// checked; the list is empty when nothing is checked.
        /// </summary>
        public List<string> SearchOption { get { return lstRegions.CheckedItems.Cast<string>().ToList(); } }

        protected override bool Save()
        {
            if (Newproject.Length == 0)
                return Fail("Please enter a project name.", "Project Name");
            // The untrimmed text is validated, while the trimmed text is what ChannelURL keeps.
            if (!AppGlobals.ValidChannel(txtChannel.Text))
                return Fail("Please enter your channel's URL, like https://www.youtube.com/channel/UC...", "Channel URL");
            ChannelURL = txtChannel.Text.Trim();
            return true;
        }
    }
}
