/*
 * A dialog that lists suggested videos in a checkbox list, one line per video with its title,
 * channel and view count, in the order of the list passed in. On save, each checked video is
 * stored through AddVideoTabStats.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Seldatix;

namespace TubeTracker
{
    /// <summary>
    /// The suggested videos; the checked ones are added as competitors of the video.
    /// </summary>
    public class VideoDetails : DialogForm
    {
        readonly CheckedListBox lstVideos;
        readonly List<VideoManager.Video> _videos;

        public VideoDetails(List<VideoManager.Video> videos, int parentid)
        {
            _videos = videos;
            SetText("Suggested Videos", "Check the videos to add as competitors.");
            ClientSize = new System.Drawing.Size(560, 400);
            btnOK.Text = "Add";
            lstVideos = AddRow("Videos", new CheckedListBox { Name = "lstVideos", Height = 280, CheckOnClick = true });
            // The view count is written with thousands separators, so 881570 shows as 881,570.
            videos.ForEach(x => lstVideos.Items.Add(x.Title + " - " + x.ChannelTitle + " (" + x.ViewCount.ToString("#,##0") + " views)"));
        }

        protected override bool Save()
        {
            // CheckedIndices index _videos directly, because the items were added in list order
            // and are never sorted.
            foreach (int index in lstVideos.CheckedIndices)
            {
                VideoManager.AddVideoTabStats(_videos[index]);
            }
            return true;
        }
    }
}
