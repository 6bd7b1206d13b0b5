/*
 * Fills the grid with a Total row holding the channel's current views and subscribers, followed by
 * one row per day with the daily changes, newest first.
 */
using System.Linq;
using Seldatix;

namespace TubeTracker.Forms
{
    /// <summary>
    /// A channel: its counts and their daily gains, newest day first.
    /// </summary>
    public class ViewChannelDetails : DetailsWindow
    {
        /// <summary>
        /// The channel is read twice: once here for the title passed to the base, and again in the
        /// body.
        /// </summary>
        public ViewChannelDetails(int channelid)
            : base("Channel: " + ChannelManager.GetChannelByid(channelid).Title, "Date", "Views", "Subscribers")
        {
            ChannelManager.Channel channel = ChannelManager.GetChannelByid(channelid);
            grid.Rows.Add("Total", channel.Views.ToString("#,##0"), channel.Subscriber.ToString("#,##0"));
            // Chart entries are picked by title, not id, and every entry with that title adds its
            // days; the date then orders the rows.
            foreach (ChannelManager.Rank day in ChannelManager.GetChannelsChart(366).Where(x => x.Title == channel.Title).SelectMany(x => x.Rank).OrderByDescending(x => x.Date))
            {
                grid.Rows.Add(day.Date.ToString("MMM dd, yy"), day.ChangeViews.ToString("#,##0"), day.ChangeSubscriber.ToString("#,##0"));
            }
        }
    }
}
