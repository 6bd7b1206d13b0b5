/*
 * Looks up one video by id through the YouTube Data API videos endpoint, fills a Video from the
 * snippet, then hands it to GetVideosStats and returns the first result.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Collections.Generic;
using RestSharp;
using AngleSharp.Html.Parser;
using AngleSharp.Dom;

namespace Seldatix
{
    public static partial class Youtuber
    {
        public static VideoManager.Video GetVideo(string videoid)
        {
            // Starts empty and is returned as-is when nothing matches or any step throws.
            VideoManager.Video v = new VideoManager.Video();
            var client = new RestClient(Globals.YT_BASE_URL + "videos");
            var request = new RestRequest();
            request.AddParameter("id", videoid);
            request.AddParameter("key", Globals.APIKEY_YOUTUBE);
            request.AddParameter("part", "snippet");
            request.Method = Method.GET;
            try
            {
                dynamic videojobj = JObject.Parse(client.Execute(request).Content);
                if (videojobj != null && videojobj.items != null && videojobj.items.Count > 0)
                {

                    // Each item overwrites v, so if several come back the last one wins.
                    foreach (var vid in videojobj.items)
                    {
                        v.VideoID = vid.id;
                        v.PublishAt = Convert.ToDateTime(vid.snippet.publishedAt);
                        v.Title = vid.snippet.title;
                        v.Thumbnail = vid.snippet.thumbnails.@default.url;
                        v.URL = "http://www.youtube.com/watch?v=" + v.VideoID;
                    }
                    // v becomes the first element GetVideosStats returns, or the default value if
                    // that list is empty.
                    v = GetVideosStats(new List<VideoManager.Video>() { v }).FirstOrDefault();
                }
            }
            catch(Exception e)
            {
                // Any failure returns v as filled so far.
                return v;
            }
            return v;
        }
}
}
