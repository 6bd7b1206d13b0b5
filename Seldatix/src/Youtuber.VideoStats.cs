using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using static Seldatix.VideoManager;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
//This class is in charge of getting the stats for the videos passed in from the YouTube data API
namespace Seldatix
{
    /// <summary>
    /// Each batch of up to fifty IDs costs one request, and results are written into the Video
    /// objects passed in rather than into copies.
    /// </summary>
    public static partial class Youtuber
    {
        //This function will get the most recent stats(view,likes,dislikes,etc) directly from youtube using the YT API key and it will update the stats of each video
        //Video IDs are taken from the videos passed into this function
        //The results(including stats) are read and written back into the same video objects, which are returned
        public static List<Video> GetVideosStats(List<Video> videos)
        {
            // An empty input gets a new empty list back, not the same list instance, and no
            // request is made.
            if (videos.Count == 0)
            {
                return new List<Video>();
            }

            var vidCount = videos.Select(p => p.VideoID).Count(); //we get the number of videos
            // Batches start at 0, 50, 100 and so on; for 120 videos the calls carry 50, 50 and
            // then 20 IDs.
            for (var i = 0; i < vidCount; i += 50) //the API only allows up to 50 results at a time, we will increment by 50
            {
                // Skip and Take walk the list in its own order, so each batch is the next block of
                // IDs with no overlap.
                var ids = string.Join(",",videos.Select(x => x.VideoID.ToString()).Skip(i).Take(50).ToArray()); //we skip 50 each time, and we combine these 50 IDs with a comma between each one
                var client = new RestClient(Globals.YT_BASE_URL + "videos");
                var request = new RestRequest();
                request.AddParameter("key", Globals.APIKEY_YOUTUBE);
                request.AddParameter("part", "snippet,statistics");
                request.AddParameter("id", ids);
                request.Method = Method.GET;
                var response = client.Execute(request); //we call the data in the url above
                // If a batch returns an empty body or no items, the videos in that batch keep their
                // old stats and their old AddOn date.
                if (string.IsNullOrEmpty(response.Content)) continue;
                var data = JObject.Parse(response.Content); //whole text content gets parsed as a JObject

                if (data != null && data["items"] != null && data["items"].Count() > 0)
                {
                    foreach (var vid in data["items"])
                    {
                        // Every returned item is checked against the whole list, not just the
                        // current batch, so repeated VideoIDs all get the same values.
                        foreach (var v in videos)
                        {
                            string id = (string)vid["id"];
                            // Videos whose ID is not in the response are left untouched, which
                            // keeps their previous values.
                            if (v.VideoID != id) continue;
                            if (vid["snippet"]["description"] != null)
                            {
                                v.Description = vid["snippet"]["description"].ToString(); // We save the description
                            }
                            else
                            {
                                v.Description = "";
                            }
                            if (vid["snippet"]["channelTitle"] != null)
                            {
                                v.ChannelTitle = vid["snippet"]["channelTitle"].ToString(); // We save the channel title 
                            }
                            else
                            {
                                v.ChannelTitle = "";
                            }
                            // A missing statistic is stored as 0, so a zero can mean either no
                            // views or no count returned.
                            if (vid["statistics"]["viewCount"] == null)
                            {
                                v.ViewCount = 0;
                            }
                            else
                            {

                                v.ViewCount = (long) vid["statistics"]["viewCount"]; // We save the view count
                            }
                            if (vid["snippet"]["title"] != null)
                            {
                                v.Title = vid["snippet"]["title"].ToString(); //We save the video's title

                            }
                            else
                            {
                                v.Title = "";

                            }
                            v.Thumbnail = vid["snippet"]["thumbnails"]["default"]["url"].ToString(); //We save the thumbnail link of the Video
                            if (vid["statistics"]["likeCount"] == null)
                            {
                                v.NumLikes = 0;
                            }
                            else
                            {

                                v.NumLikes = (long) vid["statistics"]["likeCount"]; //We save the like count
                            }
                            if (vid["statistics"]["dislikeCount"] == null)
                            {
                                v.NumDislikes = 0;
                            }
                            else
                            {

                                v.NumDislikes = (long) vid["statistics"]["dislikeCount"]; //We save the dislike count

                            }
                            if (vid["statistics"]["favoriteCount"] == null)
                            {
                                v.FavoriteCount = 0;
                            }
                            else
                            {
                                v.FavoriteCount = (long) vid["statistics"]["favoriteCount"]; //We save the favorite count
                            }
                            if (vid["statistics"]["commentCount"] == null)
                            {
                                v.CommentCount = 0;
                            }
                            else
                            {

                                v.CommentCount = (long) vid["statistics"]["commentCount"]; //We save the comment count
                            }

                            // Only the date part of local time is kept, so fetches on the same day
                            // carry the same stamp.
                            v.AddOn = DateTime.Now.Date; //We record the date these stats were recorded

                        }
                    }
                }
            }
            return videos;
        }
    }
}
