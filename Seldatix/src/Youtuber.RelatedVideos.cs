/*
 * Fetches videos related to one video from the YouTube Data API search endpoint and turns each
 * result into a VideoManager.Video. Missing date, title or thumbnail fields fall back to defaults
 * instead of stopping the loop. Results with an empty id or an id already collected are dropped,
 * and the list is then passed to GetVideosStats, whose result is returned.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
namespace Seldatix
{
  
    public static partial class Youtuber
    { 

        public static List<VideoManager.Video> GetRelatedVideos(string videoID, int parentid)
        {
            List<VideoManager.Video> vidList = new List<VideoManager.Video>();
            var client = new RestSharp.RestClient(Globals.YT_BASE_URL + "search");
            var request = new RestSharp.RestRequest();
            request.AddParameter("type", "video");
            // This is a single request, so at most 50 results come back and no further pages are
            // fetched.
            request.AddParameter("maxResults", 50);
            request.AddParameter("part", "snippet");
            request.AddParameter("key", Globals.APIKEY_YOUTUBE);
            request.AddParameter("relatedToVideoId", videoID);

            var response = client.Execute(request);
            // The parsed object is dynamic, so a missing member is only found at runtime; calling
            // ToString on it throws, which the try blocks below turn into defaults.
            dynamic obj = Newtonsoft.Json.Linq.JObject.Parse(response.Content);

            if (obj != null && obj.items != null && obj.items.Count > 0)
            {
                foreach (var item in obj.items)
                {
                    VideoManager.Video vid = new VideoManager.Video();
                    vid.VideoID = item.id.videoId.ToString();
                    try
                    {
                        vid.PublishAt = Convert.ToDateTime(item.snippet.publishedAt.ToString());
                    }
                    catch
                    {
                        // A missing or unparseable publish date becomes today's date at midnight,
                        // local time.
                        vid.PublishAt = DateTime.Now.Date;
                    }
                    try
                    {
                        vid.Title = item.snippet.title.ToString();
                    }
                    catch
                    {
                        vid.Title = "Not Found";
                    }

                    try
                    {
                        vid.Thumbnail = item.snippet.thumbnails.@default.url.ToString();
                    }
                    catch
                    {
                        vid.Thumbnail = "Not Found";
                    }
                    vid.URL = "https://www.youtube.com/watch?v=" + vid.VideoID;
                    vid.ParentID = parentid;
                    // For example, parentid 7 marks the video Competitor, while 0 or any negative
                    // value marks it Yours.
                    if (parentid > 0)
                    {
                        vid.owner = VideoManager.Owner.Competitor;
                    }
                    else
                    {
                        vid.owner = VideoManager.Owner.Yours;
                    }
                    if (!string.IsNullOrEmpty(vid.VideoID))
                    {
                        // When the API returns the same id twice, only the first occurrence is
                        // kept.
                        if (!vidList.Any(x => x.VideoID == vid.VideoID))
                        {
                            vidList.Add(vid);
                        }
                    }
                }

                vidList = GetVideosStats(vidList);
            }
            // A response with no items returns an empty list without calling GetVideosStats.
            return vidList;
        }
    }
}
