/*
 * Looks up a YouTube channel through the Data API "channels" endpoint, by channel id or username,
 * and hands each returned channel's uploads playlist id to GetVideosFromVideoList with an empty
 * second argument.
 */
namespace Seldatix
{
    public static partial class Youtuber
    {
        public static void SaveVideosForUser(string username)
        {
            var client = new RestSharp.RestClient(Globals.YT_BASE_URL + "channels");
            var request = new RestSharp.RestRequest();
            request.AddParameter("key", Globals.APIKEY_YOUTUBE);
            request.AddParameter("part", "contentDetails");
            request.AddParameter("maxResults", 50);
            // A trimmed 24-character value containing "UC" in any case is sent as a channel id;
            // anything else is sent as a username.
            if (username.Trim().ToUpper().Contains("UC") && username.Trim().Length == 24)
                request.AddParameter("id", username.Trim());
            else
                request.AddParameter("forUsername", username.Trim());
            var response = client.Execute(request);
            // An empty response body ends the method silently.
            if (!string.IsNullOrEmpty(response.Content))
            {
                dynamic x = Newtonsoft.Json.Linq.JObject.Parse(response.Content);
                if ((x != null) && (x.items != null))
                {
                    foreach (dynamic item in x.items)
                    {
                        if ((item.contentDetails != null) && (item.contentDetails.relatedPlaylists.uploads != null))
                            GetVideosFromVideoList(item.contentDetails.relatedPlaylists.uploads.ToString(), "");
                    }
                }
            }
        }
    }
}
