/*
 * Checks that a keyword was typed, fetches the video named by the URL, and stores it as your video
 * with its statistics. It then records the keyword, the video's id and its stored row id in the
 * public fields. Last, it opens a modal loading window of type AddKeyword over the main window.
 * Save returns only after that loading window is closed, so the dialog closes after the ranking
 * step.
 */
using Seldatix;

namespace TubeTracker
{
    /// <summary>
    /// A keyword with your video, ranked at once by the loading window.
    /// </summary>
    public class AddKeyword : DialogForm
    {
        /// <summary>
        /// These three fields are set only by a Save that gets past both checks; until then they
        /// hold null and 0.
        /// </summary>
        public string _lkeyword;
        public string _lVideoURL;
        public int _Videoid;
        readonly System.Windows.Forms.TextBox txtKeyword;
        readonly System.Windows.Forms.TextBox txtVideo;

        public AddKeyword()
        {
            SetText("Add Keyword", "The keyword and the URL of your video; its ranking is checked right away.");
            txtKeyword = AddRow("Keyword", new System.Windows.Forms.TextBox { Name = "txtKeyword" });
            txtVideo = AddRow("Your video URL", new System.Windows.Forms.TextBox { Name = "txtVideo" });
        }

        protected override bool Save()
        {
            if (txtKeyword.Text.Trim().Length == 0)
                return Fail("Please enter a keyword.", Text);
            VideoManager.Video video = Youtuber.GetVideo(Globals.GetVideoIdFromURL(txtVideo.Text.Trim()));
            // An empty VideoID is how a failed lookup shows up here.
            if (string.IsNullOrEmpty(video.VideoID))
                return Fail("This video was not found on YouTube.", "Video not Found");
            // URL is set to the bare video id, not to the address that was typed.
            video.URL = video.VideoID;
            video.owner = VideoManager.Owner.Yours;
            // The object AddVideo returns replaces the local one, and its ID is the value _Videoid
            // receives.
            video = VideoManager.AddVideo(video);
            VideoManager.AddVideoStatsforSelf(video);
            // The fields are filled before the loading window opens, so they already hold this
            // keyword and video while it runs.
            _lkeyword = txtKeyword.Text.Trim();
            _lVideoURL = video.VideoID;
            _Videoid = video.ID;
            AppGlobals.LoadingWindow = new LoadingWindow(LoadingWindow.LoadingType.AddKeyword);
            AppGlobals.LoadingWindow.lblstatus.Text = "Checking the ranking, please wait...";
            // ShowDialog blocks until the loading window closes.
            AppGlobals.LoadingWindow.ShowDialog(AppGlobals.Main);
            return true;
        }
    }
}
