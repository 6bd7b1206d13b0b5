namespace Seldatix
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Linq;

    /// <summary>
    /// Two separate stores: keyword-tab videos live in video/videostats, video-tab videos in
    /// videotab/videotabstats. Each stats row is one day of a video's counts.
    /// </summary>
    public class VideoManager
    {
        const string KEYWORD_STORE = "video";
        const string TAB_STORE = "videotab";

        public enum Owner
        {
            Yours,
            Competitor
        }

        public enum VideoType
        {
            Views,
            Likes,
            Comments
        }

        /// <summary>
        /// ID is the row id in its store and VideoID the YouTube id. Change* is the change since the
        /// previous day's stats, Change*Diff the change of that change.
        /// </summary>
        public class Video
        {
            public int ID;
            public string VideoID;
            public string Title;
            public string Description;
            public string ChannelTitle;
            public string Thumbnail;
            public string URL;
            public DateTime PublishAt;
            public long ViewCount;
            public long NumLikes;
            public long NumDislikes;
            public long FavoriteCount;
            public long CommentCount;
            public DateTime AddOn;
            public DateTime LastChecked;
            public int ParentID;
            public Owner owner;
            public long ChangeViews;
            public long ChangeLikes;
            public long ChangeComments;
            public long ChangeViewsDiff;
            public long ChangeLikesDiff;
            public long ChangeCommentsDiff;
        }

        /// <summary>
        /// One day of one video for the charts: the day's gain in views, likes and comments.
        /// </summary>
        public class Chart
        {
            public int Id;
            public int VideoID;
            public int parentid;
            public string Title;
            public DateTime Date;
            public long ChangeViews;
            public long ChangeLikes;
            public long ChangeComments;
        }

        #region Keyword-tab store

        /// <summary>
        /// An unknown id gives an empty Video, so callers test VideoID.
        /// </summary>
        public static Video GetVideo(int id)
        {
            return ReadVideos(KEYWORD_STORE, "id = @id", new Dictionary<string, object> { { "id", id } }).FirstOrDefault() ?? new Video();
        }

        /// <summary>
        /// The latest stats row as a Video stamped with that row's date in AddOn. Without stats the
        /// counts are 0 and AddOn is the day the video was added; an unknown id gives an empty Video.
        /// </summary>
        public static Video GetLastVideo(int id)
        {
            return GetLast(KEYWORD_STORE, id);
        }

        /// <summary>
        /// Stores the video once per YouTube id and parent, and returns it with its row id. Your
        /// top-level video gets a new row each time, because each keyword holds its own.
        /// </summary>
        public static Video AddVideo(Video video)
        {
            video.ID = Insert(KEYWORD_STORE, video, video.ParentID > 0 || video.owner != Owner.Yours);
            return video;
        }

        /// <summary>
        /// Writes the counts as the stats row of the day in AddOn, replacing that day's row.
        /// </summary>
        public static void AddVideoStats(Video video)
        {
            SaveStats(KEYWORD_STORE, video);
        }

        /// <summary>
        /// Writes the counts of a just added video as today's stats row.
        /// </summary>
        public static void AddVideoStatsforSelf(Video video)
        {
            video.AddOn = DateTime.Now.Date;
            SaveStats(KEYWORD_STORE, video);
        }

        public static List<Video> GetAllKeywordVideoCollection
        {
            get { return ReadVideos(KEYWORD_STORE, "1 = 1", null); }
        }

        /// <summary>
        /// With parentid above 0 the videos under that parent (only videoid when above 0); otherwise
        /// the top-level video videoid of the given owner.
        /// </summary>
        public static List<Video> GetVideosCollection(Owner type, int parentid, int videoid)
        {
            return Collection(KEYWORD_STORE, type, parentid, videoid);
        }

        public static List<Chart> GetVideosChart(int videoid, int days, bool withcompetitors)
        {
            return GetChart(KEYWORD_STORE, videoid, days, withcompetitors);
        }

        public static void DeleteVideo(int id)
        {
            Delete(KEYWORD_STORE, "id = @id", id);
        }

        /// <summary>
        /// Removes the video together with the videos whose parent it is.
        /// </summary>
        public static void DeleteParentChildVideo(int id)
        {
            Delete(KEYWORD_STORE, "id = @id OR parentid = @id", id);
        }

        public static long GetUserVideosCount()
        {
            string query = "SELECT COUNT(id) FROM video WHERE owner = @owner AND parentid = 0";
            return Convert.ToInt64(DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "owner", Owner.Yours.ToString() } }));
        }

        #endregion

        #region Video-tab store

        public static Video GetVideoTab(int id)
        {
            return ReadVideos(TAB_STORE, "id = @id", new Dictionary<string, object> { { "id", id } }).FirstOrDefault() ?? new Video();
        }

        public static Video GetLastVideoTab(int id)
        {
            return GetLast(TAB_STORE, id);
        }

        /// <summary>
        /// Stores a video without row id first (once per YouTube id and parent), then writes its
        /// counts as the stats row of the day in AddOn, or of today when AddOn is not set.
        /// </summary>
        public static Video AddVideoTabStats(Video video)
        {
            if (video.ID == 0)
            {
                video.ID = Insert(TAB_STORE, video);
            }
            if (video.AddOn == DateTime.MinValue)
            {
                video.AddOn = DateTime.Now.Date;
            }
            SaveStats(TAB_STORE, video);
            return video;
        }

        public static List<Video> GetAllVideoTabCollection
        {
            get { return ReadVideos(TAB_STORE, "1 = 1", null); }
        }

        public static List<Video> GetAllSelfVideoTAbCollection
        {
            get { return ReadVideos(TAB_STORE, "parentid = 0", null); }
        }

        public static List<Video> GetVideosTabCollection(Owner type, int parentid, int videoid)
        {
            return Collection(TAB_STORE, type, parentid, videoid);
        }

        public static List<Chart> GetVideosTabChart(int parentid, int days, bool withcompetitors)
        {
            return GetChart(TAB_STORE, parentid, days, withcompetitors);
        }

        /// <summary>
        /// Returns the row id of the video-tab video with this YouTube id and parent, or 0.
        /// </summary>
        public static int IsVideoTabExist(string videoid, int parentid)
        {
            return Find(TAB_STORE, videoid, parentid);
        }

        public static void DeletetabVideo(int id)
        {
            Delete(TAB_STORE, "id = @id", id);
        }

        public static void DeleteParentTabChildVideo(int id)
        {
            Delete(TAB_STORE, "id = @id OR parentid = @id", id);
        }

        /// <summary>
        /// Writes the video-tab video videoid and the videos under parentid, one row each.
        /// </summary>
        public static void ExportCompetitionVideos(string filepath, int videoid, int parentid)
        {
            List<Video> list = new List<Video> { GetVideoTab(videoid) };
            list.AddRange(GetVideosTabCollection(Owner.Competitor, parentid, 0));
            Globals.WriteCsv(filepath, new[] { "Video Title", "Video URL", "Channel", "Total Views", "Today Views", "Likes", "Today Likes", "Comments", "Today Comments" },
                list.Where(x => !string.IsNullOrEmpty(x.VideoID)).Select(video => new object[]
                {
                    video.Title, "https://www.youtube.com/watch?v=" + video.VideoID, video.ChannelTitle, video.ViewCount, video.ChangeViews,
                    video.NumLikes, video.ChangeLikes, video.CommentCount, video.ChangeComments
                }));
        }

        #endregion

        #region Shared by both stores

        static List<Video> Collection(string table, Owner type, int parentid, int videoid)
        {
            var param = new Dictionary<string, object> { { "parentid", parentid }, { "id", videoid }, { "owner", type.ToString() } };
            string where = parentid > 0 ? "parentid = @parentid" : "parentid = 0 AND owner = @owner AND id = @id";
            if (parentid > 0 && videoid > 0)
            {
                where += " AND id = @id";
            }
            return ReadVideos(table, where, param);
        }

        static int Find(string table, string videoid, int parentid)
        {
            object id = DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, "SELECT id FROM " + table + " WHERE videoid = @videoid AND parentid = @parentid ORDER BY id DESC LIMIT 1",
                new Dictionary<string, object> { { "videoid", videoid }, { "parentid", parentid } });
            return id == null ? 0 : Convert.ToInt32(id);
        }

        static int Insert(string table, Video video, bool once = true)
        {
            int id = once ? Find(table, video.VideoID, video.ParentID) : 0;
            if (id == 0)
            {
                string query = "INSERT INTO " + table + "(videoid, title, description, channeltitle, thumbnail, url, publishat, owner, parentid, addon) VALUES(@videoid, @title, @description, @channeltitle, @thumbnail, @url, @publishat, @owner, @parentid, date('now','localtime'))";
                DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object>
                {
                    { "videoid", video.VideoID }, { "title", video.Title }, { "description", video.Description }, { "channeltitle", video.ChannelTitle },
                    { "thumbnail", video.Thumbnail }, { "url", video.URL }, { "publishat", video.PublishAt.ToString("yyyy-MM-dd HH:mm:ss") },
                    { "owner", video.owner.ToString() }, { "parentid", video.ParentID }
                });
                id = Find(table, video.VideoID, video.ParentID);
            }
            return id;
        }

        static void SaveStats(string table, Video video)
        {
            var param = new Dictionary<string, object>
            {
                { "id", video.ID }, { "statdate", video.AddOn.ToString("yyyy-MM-dd") }, { "views", video.ViewCount }, { "likes", video.NumLikes },
                { "dislikes", video.NumDislikes }, { "favorites", video.FavoriteCount }, { "comments", video.CommentCount }
            };
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "DELETE FROM " + table + "stats WHERE videoid = @id AND statdate = @statdate", param);
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "INSERT INTO " + table + "stats(videoid, statdate, views, likes, dislikes, favorites, comments) VALUES(@id, @statdate, @views, @likes, @dislikes, @favorites, @comments)", param);
        }

        static void Delete(string table, string where, int id)
        {
            var param = new Dictionary<string, object> { { "id", id } };
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "DELETE FROM " + table + "stats WHERE videoid IN (SELECT id FROM " + table + " WHERE " + where + ")", param);
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, "DELETE FROM " + table + " WHERE " + where, param);
        }

        /// <summary>
        /// Reads the matching videos with their counts from the latest stats row, and the changes
        /// against the two rows before it.
        /// </summary>
        static List<Video> ReadVideos(string table, string where, Dictionary<string, object> param)
        {
            List<Video> list = new List<Video>();
            using (SQLiteConnection c = DBManager.GetConnection())
            {
                using (SQLiteDataReader rdr = DBManager.GetCommand("SELECT * FROM " + table + " WHERE " + where + " ORDER BY id", c, param).ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new Video
                        {
                            ID = Convert.ToInt32(rdr["id"]),
                            VideoID = rdr["videoid"].ToString(),
                            Title = rdr["title"].ToString(),
                            Description = rdr["description"].ToString(),
                            ChannelTitle = rdr["channeltitle"].ToString(),
                            Thumbnail = rdr["thumbnail"].ToString(),
                            URL = rdr["url"].ToString(),
                            PublishAt = Convert.ToDateTime(rdr["publishat"]),
                            owner = (Owner)Enum.Parse(typeof(Owner), rdr["owner"].ToString()),
                            ParentID = Convert.ToInt32(rdr["parentid"]),
                            AddOn = Convert.ToDateTime(rdr["addon"])
                        });
                    }
                }
                foreach (Video video in list)
                {
                    List<long[]> stats = ReadStats(c, table, video.ID, "ORDER BY statdate DESC LIMIT 3");
                    if (stats.Count > 0)
                    {
                        video.LastChecked = new DateTime(stats[0][0]);
                        video.ViewCount = stats[0][1];
                        video.NumLikes = stats[0][2];
                        video.NumDislikes = stats[0][3];
                        video.FavoriteCount = stats[0][4];
                        video.CommentCount = stats[0][5];
                        video.ChangeViews = Change(stats, 0, 1);
                        video.ChangeLikes = Change(stats, 0, 2);
                        video.ChangeComments = Change(stats, 0, 5);
                        video.ChangeViewsDiff = video.ChangeViews - Change(stats, 1, 1);
                        video.ChangeLikesDiff = video.ChangeLikes - Change(stats, 1, 2);
                        video.ChangeCommentsDiff = video.ChangeComments - Change(stats, 1, 5);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Each row holds the day's ticks, views, likes, dislikes, favorites and comments.
        /// </summary>
        static List<long[]> ReadStats(SQLiteConnection c, string table, int id, string order)
        {
            List<long[]> rows = new List<long[]>();
            using (SQLiteDataReader rdr = DBManager.GetCommand("SELECT * FROM " + table + "stats WHERE videoid = @id " + order, c, new Dictionary<string, object> { { "id", id } }).ExecuteReader())
            {
                while (rdr.Read())
                {
                    rows.Add(new long[] { Convert.ToDateTime(rdr["statdate"]).Ticks, Convert.ToInt64(rdr["views"]), Convert.ToInt64(rdr["likes"]),
                        Convert.ToInt64(rdr["dislikes"]), Convert.ToInt64(rdr["favorites"]), Convert.ToInt64(rdr["comments"]) });
                }
            }
            return rows;
        }

        /// <summary>
        /// The change of one column from the row after index to the row at index, newest first; 0
        /// when there is no such earlier row.
        /// </summary>
        internal static long Change(List<long[]> newestFirst, int index, int column)
        {
            return newestFirst.Count > index + 1 ? newestFirst[index][column] - newestFirst[index + 1][column] : 0;
        }

        static Video GetLast(string table, int id)
        {
            Video video = ReadVideos(table, "id = @id", new Dictionary<string, object> { { "id", id } }).FirstOrDefault();
            if (video == null)
            {
                return new Video();
            }
            if (video.LastChecked != DateTime.MinValue)
            {
                video.AddOn = video.LastChecked;
            }
            return video;
        }

        /// <summary>
        /// One row per stats day within the last days days for the video and, when asked, the
        /// videos under it; each day's gain is measured against the video's row before it.
        /// </summary>
        static List<Chart> GetChart(string table, int videoid, int days, bool withcompetitors)
        {
            string where = withcompetitors ? "id = @id OR parentid = @id" : "id = @id";
            List<Video> videos = ReadVideos(table, where, new Dictionary<string, object> { { "id", videoid } });
            List<Chart> chart = new List<Chart>();
            DateTime from = DateTime.Now.Date.AddDays(-days);
            using (SQLiteConnection c = DBManager.GetConnection())
            {
                foreach (Video video in videos)
                {
                    List<long[]> stats = ReadStats(c, table, video.ID, "ORDER BY statdate DESC");
                    for (int i = 0; i < stats.Count; i++)
                    {
                        DateTime date = new DateTime(stats[i][0]);
                        if (date > from)
                        {
                            chart.Add(new Chart
                            {
                                Id = video.ID,
                                VideoID = video.ID,
                                parentid = video.ParentID,
                                Title = video.Title,
                                Date = date,
                                ChangeViews = Change(stats, i, 1),
                                ChangeLikes = Change(stats, i, 2),
                                ChangeComments = Change(stats, i, 5)
                            });
                        }
                    }
                }
            }
            return chart;
        }

        #endregion
    }
}
