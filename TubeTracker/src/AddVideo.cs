using System.Collections.Generic;
using Seldatix;

namespace TubeTracker
{
    /// <summary>
    /// Adds a keyword, or a video by its URL: your video or a competitor's for a keyword, or a
    /// video or competitor's video on the video tab.
    /// </summary>
    public class AddVideo : DialogForm
    {
        public enum Work
        {
            AddKeyword,
            AddVideo,
            AddCompetitorVideo,
            AddVideoTab,
            AddVideoTabCom
        }

        readonly Work _work;
        readonly int _id;
        readonly int _parentid;
        readonly System.Windows.Forms.TextBox txtValue;

        /// <summary>
        /// AddVideo takes the keyword; AddCompetitorVideo your video and the keyword;
        /// AddVideoTabCom the video the competitor is compared with.
        /// </summary>
        public AddVideo(Work work, int id = 0, int parentid = 0)
        {
            _work = work;
            _id = id;
            _parentid = parentid;
            SetText(work == Work.AddKeyword ? "Add Keyword" : "Add Video", work == Work.AddKeyword ? "The keyword to monitor." : "The video's YouTube URL.");
            txtValue = AddRow(work == Work.AddKeyword ? "Keyword" : "Video URL", new System.Windows.Forms.TextBox { Name = "txtValue" });
        }

        protected override bool Save()
        {
            string value = txtValue.Text.Trim();
            if (value.Length == 0)
                return Fail("Please fill in the field.", Text);
            if (_work == Work.AddKeyword)
            {
                KeywordManager.InsertKeyword(new KeywordManager.Keyword { Name = value, Owner = KeywordManager.Owner.Self });
                return true;
            }
            VideoManager.Video video = Youtuber.GetVideo(Globals.GetVideoIdFromURL(value));
            if (string.IsNullOrEmpty(video.VideoID))
                return Fail("This video was not found on YouTube.", "Video not Found");
            video.URL = video.VideoID;
            video.owner = _work == Work.AddVideoTabCom ? VideoManager.Owner.Competitor : VideoManager.Owner.Yours;
            video.ParentID = _work == Work.AddCompetitorVideo || _work == Work.AddVideoTabCom ? _id : 0;
            if (_work == Work.AddVideoTab || _work == Work.AddVideoTabCom)
            {
                VideoManager.AddVideoTabStats(video);
                return true;
            }
            video = VideoManager.AddVideo(video);
            VideoManager.AddVideoStatsforSelf(video);
            if (_work == Work.AddVideo)
            {
                KeywordManager.UpdateVideoID(new KeywordManager.Keyword { ID = _id, VideoID = video.ID });
            }
            else
            {
                // The competitor's row of the keyword: same name and owner, under the keyword.
                KeywordManager.InsertKeyword(new KeywordManager.Keyword { Name = KeywordManager.GetKeywordNameOnly(_parentid), Owner = KeywordManager.Owner.Self, VideoID = video.ID, ParentID = _parentid });
            }
            return true;
        }
    }
}
