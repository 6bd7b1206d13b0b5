/*
 * Finds a video's 1-based position in YouTube search results for a keyword, fetching one page of
 * up to 50 results per request. If the video is not on the current page and the response has a
 * next-page token, the method calls itself with that token and offsets any hit by 50 per page. It
 * returns 0 when the video is not found.
 */
using RestSharp;
using Newtonsoft.Json.Linq;

namespace Seldatix
{
    public static partial class Youtuber
    {
        public static int GetYoutubeKeywordRank(string keyword, string video, string regionCode, string nextPageToken)
        {
            // Stays 0 unless the video matches on this page or a later one.
            var rank = 0;
            var i = 1;
            var client = new RestClient(Globals.YT_BASE_URL + "search");
            var request = new RestRequest();
            request.AddParameter("q", keyword);
            request.AddParameter("maxResults", 50);
            request.AddParameter("part", "snippet");
            request.AddParameter("key", Globals.APIKEY_YOUTUBE);
            if (!string.IsNullOrEmpty(regionCode))
            {
                request.AddParameter("regionCode", regionCode);
            }
            // Callers start with an empty or null token, which requests the first page.
            if (!string.IsNullOrEmpty(nextPageToken))
            {
                request.AddParameter("pageToken", nextPageToken);
            }
            var response = client.Execute(request);
            dynamic jObject = JObject.Parse(response.Content);
            if (jObject != null && (jObject["items"] != null && jObject["items"].Count > 0))
            {
                i = i + 1;
                for (var j = 0; j < jObject["items"].Count; j++)
                {
                    var item = jObject["items"][j];
                    // Results such as channels have no videoId, so id is null here and never
                    // matches.
                    var id = (string) item["id"]["videoId"];
                    if (id == video)
                    {
                        rank = j + 1;
                        break;
                    }
                    // Recursion starts only after the last item of the page fails to match, and it
                    // ends at a page without a nextPageToken.
                    if (jObject["nextPageToken"] != null && j >= jObject["items"].Count - 1 && i == 2)
                    {
                        nextPageToken = (string) jObject["nextPageToken"];
                        rank = GetYoutubeKeywordRank(keyword, video, regionCode, nextPageToken);
                        if (rank > 0)
                        {
                            // Each recursion level adds 50, so position 3 on the third page is
                            // returned as 3, then 53, then 103.
                            rank = rank + 50;
                        }
                    }
                }
            }
            return rank;
        }
    }
}
