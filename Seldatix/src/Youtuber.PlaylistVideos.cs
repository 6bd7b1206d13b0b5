/*
 * Fetches one page of up to 50 items from a YouTube playlist through the Data API playlistItems
 * endpoint and turns them into Video records. Entries without an ID or with a repeated ID are
 * dropped, statistics are added through GetVideosStats, and each video is stored as a competitor
 * video together with its stats. The method then calls itself with the returned page token, so
 * pages are saved one by one until the response has no token.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CsvHelper;
using System.Data.SQLite;

namespace Seldatix
{
    public static partial class Youtuber
    {


        private static void GetVideosFromVideoList(string PlaylistID, string nextPageToken)
        {
            List<VideoManager.Video> videos = new List<VideoManager.Video>();

            var restclient = new RestSharp.RestClient(Globals.YT_BASE_URL + "playlistItems");

            var restrequest = new RestSharp.RestRequest();
            restrequest.AddParameter("key", Globals.APIKEY_YOUTUBE);
            restrequest.AddParameter("part", "snippet");
            restrequest.AddParameter("maxResults", 50);
            restrequest.AddParameter("playlistId", PlaylistID);
            // On the first call the token is null or empty, so the request starts at the first
            // page.
            if (!string.IsNullOrEmpty(nextPageToken))
            {
                restrequest.AddParameter("pageToken", nextPageToken);
            }
            var response = restclient.Execute(restrequest).Content;
            if (!string.IsNullOrEmpty(response))
            {
                dynamic data = Newtonsoft.Json.Linq.JObject.Parse(response);
                if (data != null && data.items != null)
                {
                    foreach (dynamic item in data.items)
                    {
                        VideoManager.Video vid = new VideoManager.Video();
                        vid.VideoID = item.snippet.resourceId.videoId.ToString();
                        vid.PublishAt = Convert.ToDateTime(item.snippet.publishedAt);
                        vid.Title = item.snippet.title.ToString();


                        vid.Thumbnail = item.snippet.thumbnails.@default.url.ToString();
                        // URL holds only the bare video ID, not a full link.
                        vid.URL = vid.VideoID;
                        if (!string.IsNullOrEmpty(vid.VideoID))
                        {
                            // Duplicates are only checked within this page, not against earlier
                            // pages.
                            if (!videos.Any(x => x.VideoID == vid.VideoID))
                            {
                                videos.Add(vid);
                            }
                        }
                    }
                    videos = GetVideosStats(videos);
                    foreach (VideoManager.Video video in videos)
                    {
                        video.ParentID = 0;
                        video.owner = VideoManager.Owner.Competitor;
                        // The value AddVideo returns goes straight into AddVideoStatsforSelf, so
                        // the stats are saved against that stored record.
                        VideoManager.AddVideoStatsforSelf(VideoManager.AddVideo(video));
                    }

                    // Each further page adds one level of recursion.
                    if (data.nextPageToken != null)
                    {
						GetVideosFromVideoList(PlaylistID, data.nextPageToken.ToString());
					}
				}
			}
		}
    }
} 
