/*
 * Validates a typed channel URL, looks the channel up and stores every channel the lookup returns
 * as a competitor through ChannelManager. DialogForm calls Save when OK is clicked, and a false
 * return from Fail keeps the window open.
 */
using System.Collections.Generic;
using Seldatix;

namespace TubeTracker
{
    /// <summary>
    /// Adds a competitor channel by its URL, with today's statistics.
    /// </summary>
    public class AddCompetitorChannel : DialogForm
    {
        readonly System.Windows.Forms.TextBox txtChannel;

        public AddCompetitorChannel()
        {
            SetText("Add Competitor Channel", "The competitor channel's YouTube URL.");
            txtChannel = AddRow("Channel URL", new System.Windows.Forms.TextBox { Name = "txtChannel" });
        }

        protected override bool Save()
        {
            // The untrimmed text is validated, but the trimmed text is what gets looked up.
            if (!AppGlobals.ValidChannel(txtChannel.Text))
                return Fail("Please enter a channel's URL, like https://www.youtube.com/channel/UC...", Text);
            List<ChannelManager.Channel> channels = ChannelManager.GetChannel(Globals.GetChannelString(txtChannel.Text.Trim()));
            // An empty list means the lookup found nothing.
            if (channels.Count == 0)
                return Fail("This channel was not found on YouTube.", "Channel not Found");
            // Each result is marked as a competitor before the insert, so it is stored with that
            // owner.
            channels.ForEach(x => x.Owner = ChannelManager.Owner.Competitor);
            ChannelManager.InsertorUpdateChannel(channels, true, false);
            return true;
        }
    }
}
