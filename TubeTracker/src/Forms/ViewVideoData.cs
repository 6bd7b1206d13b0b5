/*
 * Fills the grid with a Total row holding the video tab entry's current views, likes and comments,
 * followed by one row per day with the daily changes, sorted newest first.
 */
using System.Linq;
using Seldatix;

namespace TubeTracker.Forms
{
    /// <summary>
    /// A video of the video tab: its counts and their daily gains, newest day first.
    /// </summary>
    public class ViewVideoData : DetailsWindow
    {
        /// <summary>
        /// The video is read twice: once here for the title passed to the base, and again in the
        /// body.
        /// </summary>
        public ViewVideoData(int videoid)
            : base("Video: " + VideoManager.GetVideoTab(videoid).Title, "Date", "Views", "Likes", "Comments")
        {
            VideoManager.Video video = VideoManager.GetVideoTab(videoid);
            grid.Rows.Add("Total", video.ViewCount.ToString("#,##0"), video.NumLikes.ToString("#,##0"), video.CommentCount.ToString("#,##0"));
            // The chart is sorted here by descending date; the 366 and false arguments are passed
            // on unchanged.
            foreach (VideoManager.Chart day in VideoManager.GetVideosTabChart(videoid, 366, false).OrderByDescending(x => x.Date))
            {
                grid.Rows.Add(day.Date.ToString("MMM dd, yy"), day.ChangeViews.ToString("#,##0"), day.ChangeLikes.ToString("#,##0"), day.ChangeComments.ToString("#,##0"));
            }
        }
    }
}
