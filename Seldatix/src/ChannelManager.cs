namespace Seldatix
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Linq;
    using Newtonsoft.Json;
    using RestSharp;

    /// <summary>
    /// Channels of the project (your own and competitors) in the channel table, with one row of
    /// statistics per day in channelstats.
    /// </summary>
    public class ChannelManager
    {
        public enum Owner
        {
            MyChannel,
            Competitor
        }

        public enum ChannelType
        {
            Views,
            Subscribers
        }

        /// <summary>
        /// URL holds the channel id. Change* is the change since the previous day's stats, Change*Diff
        /// the change of that change. LatestVideoCheckDate is the day of the latest stats row.
        /// </summary>
        public class Channel
        {
            public int ID;
            public string URL;
            public string Title;
            public long Views;
            public long TotalVideo;
            public long Subscriber;
            public DateTime PublishAt;
            public Owner Owner;
            public long ChangeViews;
            public long ChangeSubscriber;
            public long ChangeVideos;
            public long ChangeViewsDiff;
            public long ChangeSubscriberDiff;
            public long ChangeVideosDiff;
            public DateTime LatestVideoCheckDate;
        }

        /// <summary>
        /// One channel's history for the charts.
        /// </summary>
        public class Chart
        {
            public string Title;
            public Owner Owner;
            public List<Rank> Rank = new List<Rank>();
        }

        /// <summary>
        /// One day of a channel: the day's gain in views and subscribers.
        /// </summary>
        public class Rank
        {
            public DateTime Date;
            public long ChangeViews;
            public long ChangeSubscriber;
        }

        public delegate void ProgressbarHandler(int i, int total, string name);

        /// <summary>
        /// Raised by InsertorUpdateChannel after each channel when it is asked to report.
        /// </summary>
        public static event ProgressbarHandler Progressbar;

        /// <summary>
        /// Looks the channel up in the API: a "UC" id by id, anything else by user name. Nothing
        /// found, or a failed request, gives an empty list.
        /// </summary>
        public static List<Channel> GetChannel(string id)
        {
            List<Channel> channels = new List<Channel>();
            var client = new RestClient(Globals.YT_BASE_URL + "channels");
            var request = new RestRequest();
            request.AddParameter("key", Globals.APIKEY_YOUTUBE);
            request.AddParameter("part", "snippet,statistics");
            request.AddParameter(id.StartsWith("UC") ? "id" : "forUsername", id);
            var response = client.Execute(request);
            if (!string.IsNullOrEmpty(response.Content))
            {
                ChannelJSON.RootObject data = JsonConvert.DeserializeObject<ChannelJSON.RootObject>(response.Content);
                foreach (ChannelJSON.Item item in data.items ?? new List<ChannelJSON.Item>())
                {
                    channels.Add(new Channel
                    {
                        URL = item.id,
                        Title = item.snippet.title,
                        PublishAt = Convert.ToDateTime(item.snippet.publishedAt),
                        Views = Convert.ToInt64(item.statistics.viewCount),
                        Subscriber = Convert.ToInt64(item.statistics.subscriberCount),
                        TotalVideo = Convert.ToInt64(item.statistics.videoCount)
                    });
                }
            }
            return channels;
        }

        /// <summary>
        /// The stored channel of this owner; an empty Channel when there is none.
        /// </summary>
        public static Channel GetChannel(Owner owner)
        {
            return ReadChannels("owner = @value", owner.ToString()).FirstOrDefault() ?? new Channel();
        }

        /// <summary>
        /// The channel id of a user name, or an empty string when the API knows no such user.
        /// </summary>
        public static string GetChannelIdFromUserName(string username)
        {
            Channel channel = GetChannel(username).FirstOrDefault();
            return channel == null ? string.Empty : channel.URL;
        }

        /// <summary>
        /// Stores each channel once per channel id and sets its ID. With fetch, fresh statistics come
        /// from the API first and are written as today's stats row; with report, Progressbar is
        /// raised after each channel.
        /// </summary>
        public static void InsertorUpdateChannel(List<Channel> channels, bool fetch, bool report)
        {
            for (int i = 0; i < channels.Count; i++)
            {
                Channel channel = channels[i];
                if (fetch)
                {
                    Channel fresh = GetChannel(channel.URL).FirstOrDefault();
                    if (fresh != null)
                    {
                        channel.Title = fresh.Title;
                        channel.PublishAt = fresh.PublishAt;
                        channel.Views = fresh.Views;
                        channel.Subscriber = fresh.Subscriber;
                        channel.TotalVideo = fresh.TotalVideo;
                    }
                }
                var param = new Dictionary<string, object>
                {
                    { "url", channel.URL }, { "title", channel.Title }, { "publishat", channel.PublishAt.ToString("yyyy-MM-dd HH:mm:ss") }, { "owner", channel.Owner.ToString() }
                };
                string query = "SELECT id FROM channel WHERE url = @url";
                object id = DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query, param);
                if (id == null)
                {
                    query = "INSERT INTO channel(url, title, publishat, owner) VALUES(@url, @title, @publishat, @owner)";
                    DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, param);
                    id = DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, "SELECT id FROM channel WHERE url = @url", param);
                }
                else
                {
                    query = "UPDATE channel SET title = @title, publishat = @publishat WHERE url = @url";
                    DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, param);
                }
                channel.ID = Convert.ToInt32(id);
                if (fetch)
                {
                    param = new Dictionary<string, object>
                    {
                        { "id", channel.ID }, { "statdate", DateTime.Now.ToString("yyyy-MM-dd") }, { "views", channel.Views }, { "subscribers", channel.Subscriber }, { "videos", channel.TotalVideo }
                    };
                    DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "DELETE FROM channelstats WHERE channelid = @id AND statdate = @statdate", param);
                    DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "INSERT INTO channelstats(channelid, statdate, views, subscribers, videos) VALUES(@id, @statdate, @views, @subscribers, @videos)", param);
                }
                if (report && Progressbar != null)
                {
                    Progressbar(i + 1, channels.Count, channel.Title);
                }
            }
        }

        public static List<Channel> GetAllChannelCollection
        {
            get { return ReadChannels("1 = 1", null); }
        }

        /// <summary>
        /// An unknown id gives an empty Channel.
        /// </summary>
        public static Channel GetChannelByid(int id)
        {
            return ReadChannels("id = @value", id).FirstOrDefault() ?? new Channel();
        }

        public static void DeleteChannel(int id)
        {
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "DELETE FROM channelstats WHERE channelid = @id", new Dictionary<string, object> { { "id", id } });
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "DELETE FROM channel WHERE id = @id", new Dictionary<string, object> { { "id", id } });
        }

        /// <summary>
        /// Writes one row per stored channel.
        /// </summary>
        public static void ExportChannel(string filepath)
        {
            Globals.WriteCsv(filepath, new[] { "Channel", "Channel URL", "Owner", "Videos", "Daily Videos", "Views", "Daily Views", "Subscribers", "Daily Subscribers" },
                GetAllChannelCollection.Select(channel => new object[]
                {
                    channel.Title, "https://www.youtube.com/channel/" + channel.URL, channel.Owner.ToString(), channel.TotalVideo, channel.ChangeVideos,
                    channel.Views, channel.ChangeViews, channel.Subscriber, channel.ChangeSubscriber
                }));
        }

        /// <summary>
        /// Every channel with one Rank per stats day within the last days days; each day's gain is
        /// measured against the channel's row before it.
        /// </summary>
        public static List<Chart> GetChannelsChart(int days)
        {
            List<Chart> charts = new List<Chart>();
            DateTime from = DateTime.Now.Date.AddDays(-days);
            using (SQLiteConnection c = DBManager.GetConnection())
            {
                foreach (Channel channel in GetAllChannelCollection)
                {
                    Chart chart = new Chart { Title = channel.Title, Owner = channel.Owner };
                    List<long[]> stats = ReadStats(c, channel.ID, "");
                    for (int i = 0; i < stats.Count; i++)
                    {
                        if (new DateTime(stats[i][0]) > from)
                        {
                            chart.Rank.Add(new Rank { Date = new DateTime(stats[i][0]), ChangeViews = VideoManager.Change(stats, i, 1), ChangeSubscriber = VideoManager.Change(stats, i, 2) });
                        }
                    }
                    charts.Add(chart);
                }
            }
            return charts;
        }

        static List<Channel> ReadChannels(string where, object value)
        {
            List<Channel> list = new List<Channel>();
            using (SQLiteConnection c = DBManager.GetConnection())
            {
                using (SQLiteDataReader rdr = DBManager.GetCommand("SELECT * FROM channel WHERE " + where + " ORDER BY id", c, new Dictionary<string, object> { { "value", value } }).ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new Channel
                        {
                            ID = Convert.ToInt32(rdr["id"]),
                            URL = rdr["url"].ToString(),
                            Title = rdr["title"].ToString(),
                            PublishAt = Convert.ToDateTime(rdr["publishat"]),
                            Owner = (Owner)Enum.Parse(typeof(Owner), rdr["owner"].ToString())
                        });
                    }
                }
                foreach (Channel channel in list)
                {
                    List<long[]> stats = ReadStats(c, channel.ID, "LIMIT 3");
                    if (stats.Count > 0)
                    {
                        channel.LatestVideoCheckDate = new DateTime(stats[0][0]);
                        channel.Views = stats[0][1];
                        channel.Subscriber = stats[0][2];
                        channel.TotalVideo = stats[0][3];
                        channel.ChangeViews = VideoManager.Change(stats, 0, 1);
                        channel.ChangeSubscriber = VideoManager.Change(stats, 0, 2);
                        channel.ChangeVideos = VideoManager.Change(stats, 0, 3);
                        channel.ChangeViewsDiff = channel.ChangeViews - VideoManager.Change(stats, 1, 1);
                        channel.ChangeSubscriberDiff = channel.ChangeSubscriber - VideoManager.Change(stats, 1, 2);
                        channel.ChangeVideosDiff = channel.ChangeVideos - VideoManager.Change(stats, 1, 3);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Newest first; each row holds the day's ticks, views, subscribers and videos.
        /// </summary>
        static List<long[]> ReadStats(SQLiteConnection c, int id, string limit)
        {
            List<long[]> rows = new List<long[]>();
            using (SQLiteDataReader rdr = DBManager.GetCommand("SELECT * FROM channelstats WHERE channelid = @id ORDER BY statdate DESC " + limit, c, new Dictionary<string, object> { { "id", id } }).ExecuteReader())
            {
                while (rdr.Read())
                {
                    rows.Add(new long[] { Convert.ToDateTime(rdr["statdate"]).Ticks, Convert.ToInt64(rdr["views"]), Convert.ToInt64(rdr["subscribers"]), Convert.ToInt64(rdr["videos"]) });
                }
            }
            return rows;
        }
    }
}
