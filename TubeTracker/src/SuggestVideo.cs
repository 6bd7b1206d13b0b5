/*
 * A dialog that loads the video-tab record for the given id and shows its title and id. On save it
 * starts the related-video search in the shared loading window, passing that video id and the
 * parent id.
 */
using Seldatix;

namespace TubeTracker
{
    /// <summary>
    /// Looks up the videos related to the chosen video of the video tab.
    /// </summary>
    public class SuggestVideo : DialogForm
    {
        readonly int _parentid;
        readonly VideoManager.Video _video;

        public SuggestVideo(int parentid)
        {
            _parentid = parentid;
            _video = VideoManager.GetVideoTab(parentid);
            SetText("Suggest Videos", "Videos related to your video are suggested as competitors.");
            AddRow("Video", new System.Windows.Forms.Label { Name = "lblVideo", Text = _video.Title + " (" + _video.VideoID + ")" });
        }

        protected override bool Save()
        {
            // An id with no stored row gives a record whose VideoID is null, so the search is
            // refused instead of being started with nothing.
            if (string.IsNullOrEmpty(_video.VideoID))
                return Fail("Please add a video first.", "No Video");
            AppGlobals.LoadingWindow = new LoadingWindow(LoadingWindow.LoadingType.SuggestedVideo, _video.VideoID, _parentid);
            AppGlobals.LoadingWindow.lblstatus.Text = "Searching for related videos, please wait...";
            AppGlobals.LoadingWindow.ShowDialog(this);
            return true;
        }
    }
}
