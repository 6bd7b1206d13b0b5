/*
 * A dialog that takes a channel address and a count from 1 to 500. On save it turns the address
 * into a channel id and then shows the shared loading window modally to search for competitors.
 * The constructor fills in the address from the current account's channel. ChannelURL holds a
 * value only after Save has passed, while Total reads the spinner live.
 */
namespace TubeTracker
{
    /// <summary>
    /// Asks for the channel whose topic gives the competitors to suggest, and how many to look at.
    /// </summary>
    public class SuggestCompetitor : DialogForm
    {
        readonly System.Windows.Forms.TextBox txtChannel;
        readonly System.Windows.Forms.NumericUpDown numTotal;

        public SuggestCompetitor()
        {
            SetText("Suggest Competitors", "Channels on the same topic as this channel are suggested.");
            // A stored URL that begins with UC is a channel id and goes under channel/; any other
            // value is put under user/ as a user name.
            txtChannel = AddRow("Channel URL", new System.Windows.Forms.TextBox { Name = "txtChannel", Text = "https://www.youtube.com/" + (AppGlobals.Account.Channel.URL.StartsWith("UC") ? "channel/" : "user/") + AppGlobals.Account.Channel.URL });
            numTotal = AddRow("Channels", new System.Windows.Forms.NumericUpDown { Name = "numTotal", Minimum = 1, Maximum = 500, Value = 10 });
        }

        /// <summary>
        /// The channel id, looked up for a user name.
        /// </summary>
        public string ChannelURL { get; private set; }

        public int Total { get { return (int)numTotal.Value; } }

        protected override bool Save()
        {
            if (!AppGlobals.ValidChannel(txtChannel.Text))
                return Fail("Please enter a channel's URL.", Text);
            // Only an id that begins with UC is kept as it is; anything else is looked up as a
            // user name and replaced by the id found.
            ChannelURL = AppGlobals.GetChannelString(txtChannel.Text.Trim());
            if (!ChannelURL.StartsWith("UC"))
            {
                ChannelURL = Seldatix.ChannelManager.GetChannelIdFromUserName(ChannelURL);
            }
            AppGlobals.LoadingWindow = new LoadingWindow(LoadingWindow.LoadingType.SuggestedChannel);
            AppGlobals.LoadingWindow.lblstatus.Text = "Searching for competitors, please wait...";
            AppGlobals.LoadingWindow.ShowDialog(this);
            return true;
        }
    }
}
