/*
 * Shows each suggested channel as one line with its title and counts. On Add, Save builds a
 * channel record holding only the URL and title for every checked line. Each record is marked as a
 * competitor, and the whole list goes to ChannelManager in a single call.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Seldatix;

namespace TubeTracker
{
    /// <summary>
    /// The suggested competitor channels; the checked ones are added with today's statistics.
    /// </summary>
    public class CompetingDetails : DialogForm
    {
        readonly CheckedListBox lstChannels;
        /// <summary>
        /// Kept in the same order as the list items, because Save indexes it with CheckedIndices.
        /// </summary>
        readonly List<RelatedChannelManager.Channel> _channels;

        public CompetingDetails(List<RelatedChannelManager.Channel> channels)
        {
            _channels = channels;
            SetText("Suggested Competitors", "Check the channels to add as competitors.");
            ClientSize = new System.Drawing.Size(560, 400);
            btnOK.Text = "Add";
            lstChannels = AddRow("Channels", new CheckedListBox { Name = "lstChannels", Height = 280, CheckOnClick = true });
            // Subscriber and view counts get thousands separators, so 12345 shows as "12,345"; the
            // video count is printed as is.
            channels.ForEach(x => lstChannels.Items.Add(x.Title + " (" + x.SubscriberCount.ToString("#,##0") + " subscribers, " + x.ViewCount.ToString("#,##0") + " views, " + x.TotalYoutubeVideos + " videos)"));
        }

        protected override bool Save()
        {
            // Only URL, Title and Owner are copied into each new record; the suggestion's counts
            // are not passed on.
            var added = new List<ChannelManager.Channel>();
            foreach (int index in lstChannels.CheckedIndices)
            {
                added.Add(new ChannelManager.Channel { URL = _channels[index].URL, Title = _channels[index].Title, Owner = ChannelManager.Owner.Competitor });
            }
            // With nothing checked, an empty list is still passed on.
            ChannelManager.InsertorUpdateChannel(added, true, false);
            return true;
        }
    }
}
