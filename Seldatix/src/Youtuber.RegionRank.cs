using RestSharp;
using CsvHelper;
using System.Data.SQLite;
using System.Drawing.Text;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Seldatix
{
    public static partial class Youtuber
    {
        /// <summary>
        /// Returns the video's position in the search results for the keyword, following result
        /// pages until it is found; 0 means not found or missing input.
        /// </summary>
        public static int GetRank(string videoID, string keyword, string regionCode, string nextPageToken)
        {
            if (!string.IsNullOrEmpty(regionCode) && !string.IsNullOrEmpty(videoID))
            {
                int rank = 0;
                int page = 1; // 검색의 시도 횟수
                var client = new RestClient(Globals.YT_BASE_URL + "search");
                var request = new RestRequest();
                request.AddParameter("part", "snippet");
                request.AddParameter("q", keyword);
                // 50 is the page size that the later "rank += 50" offset assumes for each earlier
                // page.
                request.AddParameter("maxResults", 50);
                request.AddParameter("key", Globals.APIKEY_YOUTUBE);
                if (!string.IsNullOrEmpty(regionCode))
                {
                    request.AddParameter("regionCode", regionCode);
                }
                if (!string.IsNullOrEmpty(nextPageToken))
                {
                    request.AddParameter("pageToken", nextPageToken);
                }
                var response = client.Execute(request);
                // The response body is parsed with no status check, so the request must succeed
                // for items to be read.
                dynamic data = Newtonsoft.Json.Linq.JObject.Parse(response.Content);
                if (data != null && data.items != null && data.items.Count > 0)
                {
                    page++;
                    for (var i = 0; i < data.items.Count; i++)
                    {
                        var item = data.items[i];
                        if (item.id.videoId == videoID)
                        {
                            rank = i + 1; break;
                        }
                        // 검색 결과 1열까지 밖에 나오지 않으니 노출 순위가 반환되지 않았다면 다음 페이지로 요청을 보냄
                        if (data.nextPageToken != null && i >= data.items.Count - 1 && page == 2)
                        {
                            nextPageToken = data.nextPageToken;
                            // page is local and reset to 1 on each call, so every call whose page
                            // has a nextPageToken goes one page deeper. Example: index 7 on the
                            // second page gives 8 + 50 = 58; not found on any page stays 0.
                            rank = Youtuber.GetRank(videoID, keyword, regionCode, nextPageToken);
                            if (rank > 0)
                                rank += 50; // 이어붙이기 전 50개라서. 실제 순위로 출력되게 하기 위함
                        }
                    }
                }
                return rank;
            }
            return 0;
        }
    }
}
