/*
 * Stores keywords, their daily ranks and their per-region ranks in a SQLite database through
 * DBManager, reads them back joined, and exports them to CSV. Keyword rows are written by
 * InsertKeyword. InsertKeywordRank keeps one keywordrank row per keyword per local date, and the
 * keywordregion rows written by InsertKeywordRegion point at that row's id. Read methods load the
 * keywords, then their rank rows by keyword id, then the region rows by rank id, and join them in
 * memory while computing change values against an earlier rank row. Two static lists cache the
 * Self and Competition keywords; they load on first read, and each insert, upsert and delete here
 * sets them to null so the next read reloads. The struct types are copied by value, so an ID set
 * inside a method reaches the caller only through a returned value.
 */
namespace Seldatix
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;

    public class KeywordManager
    {
        /// <summary>
        /// Cache of all Competition keywords, each with its newest rank. The write methods set it
        /// to null and keywordCompetitorCollection reloads it.
        /// </summary>
        private static List<KeywordManager.Keyword> _keywordCompetitor = new List<KeywordManager.Keyword>();
        /// <summary>
        /// Cache of the top-level Self keywords (parentid 0), because GetKeywordCollection filters
        /// Self by Parentid = 0 when no keyword or parent id is given.
        /// </summary>
        private static List<KeywordManager.Keyword> _keywordSelf = new List<KeywordManager.Keyword>();

        public static List<KeywordManager.Keyword> keywordCompetitorCollection
        {
            get
            {
                // Null means a write has cleared the cache. An empty list is also reloaded, so
                // while there are no Competition keywords every read runs the queries again.
                if ((_keywordCompetitor == null) || (_keywordCompetitor.Count == 0))
                {
                    _keywordCompetitor = KeywordManager.GetKeywordCollection(KeywordManager.Owner.Competition, int.MaxValue, 0, 0);
                }
                return _keywordCompetitor;
            }
        }

        public static List<KeywordManager.Keyword> keywordSelfCollection
        {
            get
            {
                // Null after a write, or an empty list, triggers a reload through
                // GetKeywordCollection with no row limit.
                if ((_keywordSelf == null) || (_keywordSelf.Count == 0))
                {
                    _keywordSelf = KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, int.MaxValue, 0, 0);
                }
                return _keywordSelf;
            }
        }

        public static int GetkeywordCount(KeywordManager.Owner type)
        {
            string query = "";
            // The owner column holds the enum member name as text, "Self" or "Competition", so
            // type.ToString() picks the rows of that owner.
            if (type == KeywordManager.Owner.Competition)
            {
                query = "SELECT COUNT(id) FROM keyword WHERE owner = '" + type.ToString() + "'";
            }
            else
            {
                query = "SELECT COUNT(id) FROM keyword WHERE owner = '" + type.ToString() + "'";
            }
            // Convert.ToInt32 narrows SQLite's integer COUNT result to int.
            return Convert.ToInt32(DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query));
        }

        public static KeywordManager.KeywordRank InsertKeywordRank(KeywordManager.KeywordRank keywordrank)
        {
            // Keeps one rank row per keyword per local calendar day. date('now','localtime') gives
            // the local date as YYYY-MM-DD, so a second call on the same day overwrites that day's
            // ranks instead of adding a row.
            string query = "SELECT COUNT(keywordrankid) FROM keywordrank WHERE keywordid= @keywordId AND rankdate = date('now','localtime')";
            if (Convert.ToInt32(DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordId", keywordrank.KeywordID } })) == 0)
            {
                query = "INSERT INTO keywordrank(keywordid, rankdate, ytrank, gorank)VALUES(@keywordid, date('now','localtime'), @rank, @gorank)";
                DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordid", keywordrank.KeywordID }, { "rank", keywordrank.YTRank}, { "gorank", keywordrank.GORank} });
            }
            else
            {
                query = "UPDATE keywordrank SET ytrank = @rank, gorank=@gorank, rankdate = date('now','localtime') WHERE keywordid = @keywordid AND rankdate = date('now','localtime')";
                DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "rank", keywordrank.YTRank }, { "keywordid", keywordrank.KeywordID }, { "gorank", keywordrank.GORank } });
            }
            // The id is read back as the keyword's highest keywordrankid, which is taken to be the
            // row just inserted or updated. Region rows refer to rank rows by this id.
            query = "SELECT keywordrank.keywordrankid FROM keywordrank WHERE keywordid = @keywordid ORDER BY keywordrank.keywordrankid DESC LIMIT 1";
            object rankId = DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordid", keywordrank.KeywordID } });
            // When no row is found, ID keeps the value the caller passed in.
            if ((rankId != null) && (rankId != DBNull.Value))
            {
                keywordrank.ID = Convert.ToInt32(rankId);
            }
            // Both caches are dropped so that their next read picks up this rank.
            _keywordSelf = null;
            _keywordCompetitor = null;
            // KeywordRank is a struct passed by value, so the caller sees the new ID only in this
            // returned copy.
            return keywordrank;
        }

        public static int IsKeywordRankExist(KeywordManager.RegionRank regionrank)
        {
            // Looks up a region row by its rank row and its region. It returns that row's id, or 0
            // when none exists, which InsertKeywordRegion reads as a request to insert.
            string query = "SELECT keywordregion.id FROM keywordregion WHERE keywordrankid= @keywordrankid AND region = @region";
            object id = DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordrankid", regionrank.KeywordRankID }, { "region", regionrank.RegionID } });
            if ((id == null) || (id == DBNull.Value))
            {
                return 0;
            }
            return Convert.ToInt32(id);
        }

        public static bool InsertKeywordRegion(KeywordManager.RegionRank regionrank)
        {
            string query = "";
            int rows = 0;
            // A matching row in the database wins over the Id the caller passed. A region already
            // ranked under this rank row is updated, not duplicated.
            int existingId = KeywordManager.IsKeywordRankExist(regionrank);
            if (existingId > 0)
            {
                // The Id is written only to this method's copy of the struct. The caller's
                // RegionRank keeps its own Id, because the method returns only a bool.
                regionrank.Id = existingId;
            }
            // Id 0 with no match means a new row. A nonzero Id set by the caller with no match
            // updates the row with that id and moves it to this rank row and region.
            if (regionrank.Id == 0)
            {
                query = "INSERT INTO keywordregion(keywordrankid, region, rank)VALUES(@keywordrankid, @region, @rank)";
                rows = DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordrankid", regionrank.KeywordRankID }, { "region", regionrank.RegionID }, { "rank", regionrank.Rank } });
            }
            else
            {
                query = "UPDATE keywordregion SET rank = @rank, region = @region, keywordrankid=@keywordrankid  WHERE id = @id";
                rows = DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordrankid", regionrank.KeywordRankID }, { "region", regionrank.RegionID }, { "rank", regionrank.Rank }, { "id", regionrank.Id } });
            }
            _keywordSelf = null;
            _keywordCompetitor = null;
            // Success means the insert or update touched at least one row. An update whose id
            // matches no row returns false.
            if (rows <= 0)
            {
                return false;
            }
            return true;
        }

        public static int IsKeywordExist(KeywordManager.Keyword keyword)
        {
            // A keyword counts as existing only when its text, owner and video id all match. The
            // same text on another video is a separate row, and parentid is not part of this
            // check.
            string query = "select keyword.ID from keyword where keyword=@keyword AND owner=@owner AND videoid=@id";
            object id = DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keyword", keyword.Name }, { "owner", keyword.Owner.ToString() }, { "id", keyword.VideoID } });
            if ((id == null) || (id == DBNull.Value))
            {
                return 0;
            }
            return Convert.ToInt32(id);
        }

        public static bool UpdateVideoID(KeywordManager.Keyword keyword)
        {
            string query = "UPDATE keyword SET videoid=@videoid WHERE id = @keywordid";
            // Returns true when at least one row changed. The caches are not cleared here, so
            // cached keywords keep the old video id until another write clears them.
            return (DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordid", keyword.ID }, { "videoid", keyword.VideoID } }) > 0);
        }

        public static bool UpdateLastCheckOn(int keywordid)
        {
            // Stores only the local date, with no time, in the same format that InsertKeyword
            // writes.
            string query = "UPDATE keyword SET last_checkon=date('now','localtime') WHERE id = @keywordid";
            return (DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordid", keywordid } }) > 0);
        }

        public static KeywordManager.Keyword InsertKeyword(KeywordManager.Keyword keyword)
        {
            string query = "";
            // An existing keyword is not inserted again. Its id is copied in and returned, and the
            // caches stay as they are.
            int existingId = KeywordManager.IsKeywordExist(keyword);
            if (existingId == 0)
            {
                // A new keyword starts with last_checkon set to today's local date.
                query = "INSERT INTO keyword(keyword, owner,videoid, last_checkon, parentid)VALUES(@keyword,@owner,@videoid, date('now','localtime'), @parentid)";
                DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keyword", keyword.Name }, { "owner", keyword.Owner.ToString() }, { "videoid", keyword.VideoID }, { "parentid", keyword.ParentID } });
                // The new id is read back by matching all the inserted values and taking the
                // highest id.
                query = "SELECT keyword.id FROM keyword WHERE keyword = @keyword AND owner = @owner AND videoid = @videoid AND parentid=@parentid ORDER BY keyword.id DESC LIMIT 1";
                object newId = DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keyword", keyword.Name }, { "owner", keyword.Owner.ToString() }, { "videoid", keyword.VideoID }, { "parentid", keyword.ParentID } });
                // If the read-back finds nothing, ID keeps the value the caller passed.
                if ((newId != null) && (newId != DBNull.Value))
                {
                    keyword.ID = Convert.ToInt32(newId);
                }
                _keywordSelf = null;
                _keywordCompetitor = null;
                return keyword;
            }
            keyword.ID = existingId;
            return keyword;
        }

        public static KeywordManager.Keyword GetKeyword(KeywordManager.KeyowrdBY by, int keywordid = 0, string name = "")
        {
            string query = "";
            // Starts as an empty Keyword with ID 0, which is returned unchanged when no row
            // matches.
            KeywordManager.Keyword onlykeyword = new KeywordManager.Keyword();
            using (SQLiteConnection c = DBManager.GetConnection(Globals.WatchDog.ConnectionString))
            {
                SQLiteCommand cmd = c.CreateCommand();
                // KeyowrdBY.Name searches the keyword text column, binding the name under the same
                // parameter name the id lookup uses.
                if (by == KeywordManager.KeyowrdBY.ID)
                {
                    query = "SELECT * FROM keyword Where keyword.id = @keywordid";
                    cmd.Parameters.AddWithValue("keywordid", keywordid);
                }
                else
                {
                    query = "SELECT * FROM keyword Where keyword.keyword = @keywordid";
                    cmd.Parameters.AddWithValue("keywordid", name);
                }
                cmd.CommandText = query;
                SQLiteDataReader rdr = cmd.ExecuteReader();
                // When several rows match, as a name can for different owners or videos, each row
                // overwrites the last and the final row read is returned. Only keyword columns are
                // read, so KeyWordRank stays default with RegionRanks null.
                while (rdr.Read())
                {
                    onlykeyword = KeywordManager.getOnlykeyword(rdr);
                }
            }
            return onlykeyword;
        }

        public static int GetLastKeywordID()
        {
            // Counts only Self keywords and treats the highest id as the most recently inserted.
            string query = "SELECT id FROM keyword WHERE owner = 'Self' ORDER BY keyword.id DESC LIMIT 1";
            return Convert.ToInt32(DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query));
        }

        public static string GetKeywordNameOnly(int keywordid)
        {
            string query = "SELECT keyword FROM keyword WHERE keyword.id = @keywordId";
            // The ?. operator makes the result null, rather than throwing, when the scalar comes
            // back null.
            return DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordId", keywordid } })?.ToString();
        }

        /// <summary>
        /// Loads the keywords, then all their rank rows in one query, then all region rows of those
        /// ranks in one query. It joins them in memory so that each keyword carries its newest rank
        /// and that rank's region ranks. Count limits only the default and Self queries.
        /// </summary>
        public static List<KeywordManager.Keyword> GetKeywordCollection(KeywordManager.Owner type, int Count, int keywordid = 0, int parentid = 0)
        {
            List<KeywordManager.Keyword> keywords = new List<KeywordManager.Keyword>();
            List<KeywordManager.KeywordRank> ranks = new List<KeywordManager.KeywordRank>();
            List<KeywordManager.RegionRank> regionRanks = new List<KeywordManager.RegionRank>();
            // Count goes straight into the SQL text. Callers pass int.MaxValue to mean "all rows".
            string query = "SELECT * FROM keyword WHERE owner=@owner ORDER BY keyword.id DESC LIMIT " + Count.ToString();
            // Later conditions replace earlier queries, so the last one that matches wins. Self
            // limits the result to top-level keywords. A parentid returns that parent's children,
            // with no limit or ordering. A keywordid without a parentid returns that one keyword.
            // Example: (Competition, int.MaxValue, 12, 5) runs the parentid query, because the
            // keywordid query needs parentid 0.
            if (type == KeywordManager.Owner.Self)
            {
                query = "SELECT * FROM keyword WHERE owner=@owner AND Parentid = 0 ORDER BY keyword.id DESC LIMIT " + Count.ToString();
            }
            if (parentid > 0)
            {
                query = "SELECT * FROM keyword WHERE owner=@owner AND parentid=" + parentid.ToString();
            }
            if ((keywordid > 0) && (parentid == 0))
            {
                query = "SELECT * FROM keyword WHERE id=" + keywordid.ToString() + " AND owner=@owner";
            }
            using (SQLiteConnection c = DBManager.GetConnection(Globals.WatchDog.ConnectionString))
            {
                SQLiteCommand cmd = c.CreateCommand();
                cmd.CommandText = query;
                cmd.Parameters.AddWithValue("owner", type.ToString());
                SQLiteDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    keywords.Add(KeywordManager.getOnlykeyword(rdr));
                }
            }
            // The ids are joined into an IN list; keywords 3, 7 and 9 give "IN (3,7,9)".
            string ids = string.Join(",", keywords.Select(x => x.ID));
            // Newest rank ids come first. The matching loop below relies on this order to pick
            // each keyword's latest row.
            query = "SELECT * FROM keywordrank WHERE keywordrank.keywordid IN (" + ids + ") ORDER BY keywordrank.keywordrankid DESC";
            using (SQLiteConnection c = DBManager.GetConnection())
            {
                SQLiteCommand cmd = c.CreateCommand();
                cmd.CommandText = query;
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        while (rdr.Read())
                        {
                            ranks.Add(KeywordManager.getkeywordrank(rdr));
                        }
                    }
                }
            }
            
            // Region rows are fetched for every rank row loaded, not only the newest, because the
            // earlier row's regions are needed for ChangeRank.
            ids = string.Join(",", ranks.Select(x => x.ID));
            query = "SELECT * FROM keywordregion WHERE keywordregion.keywordrankid IN (" + ids + ") ORDER BY keywordregion.id DESC";
            using (SQLiteConnection c = DBManager.GetConnection())
            {
                SQLiteCommand cmd = c.CreateCommand();
                cmd.CommandText = query;
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        while (rdr.Read())
                        {
                            regionRanks.Add(KeywordManager.getregionrank(rdr));
                        }
                    }
                }
            }
            
            // For each keyword, the first rank row that belongs to it becomes KeyWordRank.
            // comprank is the second newest row by Date, the day before, but only when the keyword
            // has more than one rank row. Region changes are measured against comprank.
            List<KeywordManager.Keyword> result = new List<KeywordManager.Keyword>();
            for (int i = 0; i < keywords.Count; i++)
            {
                KeywordManager.Keyword item = keywords[i];
                // Starts with ID 0. Region changes are computed only if a second rank row of the
                // keyword replaces this value.
                KeywordManager.KeywordRank comprank = new KeywordManager.KeywordRank();
                foreach (KeywordManager.KeywordRank rank in ranks)
                {
                    // The filter is empty unless rank belongs to item. The loop therefore passes
                    // over other keywords' rows and stops at item's first row.
                    IEnumerable<KeywordManager.KeywordRank> source = ranks.Where(
                           x => x.KeywordID == item.ID && x.KeywordID == rank.KeywordID);
                                                                     
                    if (source.Any())
                    {
                        // Ordered by rankdate rather than by id, so comprank is the second newest
                        // day even if ids and dates are in a different order.
                        List<KeywordManager.KeywordRank> newestFirst = source.OrderByDescending(x=>x.Date).ToList();
                        if (newestFirst.Count > 1)
                        {
                            comprank = newestFirst[1];
                        }
                        if (item.ID == rank.KeywordID)
                        {
                            item.KeyWordRank = rank;
                            break;
                        }
                    }
                }
                // A keyword with no rank row keeps a default KeywordRank, with ID 0 and ranks 0.
                // Its null RegionRanks is replaced here with an empty list, so the exporters can
                // read Count.
                item.KeyWordRank.RegionRanks =  new List<KeywordManager.RegionRank>();
                // Region changes are computed only when comprank was set, that is, when the
                // keyword has at least two rank days. A region with no rank on comprank keeps a
                // ChangeRank of 0.
                if (comprank.ID > 0)
                {
                    // current holds the region rows of the newest rank row.
                    List<KeywordManager.RegionRank> current = regionRanks.Where(x => x.KeywordRankID == item.KeyWordRank.ID && item.KeyWordRank.KeywordID == item.ID).ToList();

                    // source holds comprank's region rows. ChangeRank is the current rank minus
                    // the earlier one; rank 4 now and 10 before gives -6.
                    List<KeywordManager.RegionRank> source = regionRanks.Where(x => x.KeywordRankID == comprank.ID && item.KeyWordRank.KeywordID == comprank.KeywordID).ToList();


                    for (int j = 0; j < current.Count; j++)
                    {
                        // RegionRank is a struct, so this copy gets ChangeRank while the entry in
                        // regionRanks keeps its old value.
                        KeywordManager.RegionRank regionrank = current[j];
                        for (int k = 0; k < source.Count; k++)
                        {
                            // If the earlier day has several rows for one region, the last one
                            // compared sets ChangeRank.
                            if (current[j].RegionID == source[k].RegionID)
                            {
                                regionrank.ChangeRank = current[j].Rank - source[k].Rank;
                            }
                        }
                        item.KeyWordRank.RegionRanks.Add(regionrank);
                    }
                }
                else
                {
                    // Without a second rank day, the newest rank's region rows are used as they
                    // are, with ChangeRank 0. A keyword with no rank row has KeyWordRank.ID 0
                    // here, so it matches only region rows whose keywordrankid is 0.
                    item.KeyWordRank.RegionRanks = regionRanks.Where(
                                                   x => x.KeywordRankID == item.KeyWordRank.ID && item.KeyWordRank.KeywordID == item.ID).ToList();

                }
                // item is a struct copy of keywords[i], so the joined rank data reaches the caller
                // only through result.
                result.Add(item);
            }
            return result;
        }

        public static List<KeywordManager.Keyword> GetKeywordName(KeywordManager.Owner type, int parentid)
        {
            List<KeywordManager.Keyword> list = new List<KeywordManager.Keyword>();
            // Returns one owner's children of parentid with keyword columns only. KeyWordRank is
            // left default, so its RegionRanks is null.
            string query = "SELECT * FROM keyword WHERE owner=@owner AND parentid=@parentid";
            using (SQLiteConnection c = DBManager.GetConnection(Globals.WatchDog.ConnectionString))
            {
                SQLiteCommand cmd = c.CreateCommand();
                cmd.CommandText = query;
                cmd.Parameters.AddWithValue("owner", type.ToString());
                cmd.Parameters.AddWithValue("parentid", parentid);
                SQLiteDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    list.Add(KeywordManager.getOnlykeyword(rdr));
                }
            }
            return list;
        }

        /// <summary>
        /// Reads one row that carries both keyword and keywordrank columns, such as a join of the
        /// two tables. Every column named here must be present in the row, because the reader looks
        /// each one up by name.
        /// </summary>
        private static KeywordManager.Keyword getkeyword(SQLiteDataReader rdr)
        {
            KeywordManager.Keyword keyword = new KeywordManager.Keyword();
            if (rdr["ID"] != DBNull.Value)
            {
                keyword.ID = Convert.ToInt32(rdr["ID"]);
            }
            if (rdr["keyword"] != DBNull.Value)
            {
                keyword.Name = rdr["keyword"].ToString();
            }
            if (rdr["owner"] != DBNull.Value)
            {
                // Enum.Parse needs the stored owner text to be a member name of Owner, as the
                // insert methods write it, and throws otherwise.
                keyword.Owner = (KeywordManager.Owner) Enum.Parse(typeof(KeywordManager.Owner), rdr["owner"].ToString());
            }
            if (rdr["videoid"] != DBNull.Value)
            {
                keyword.VideoID = Convert.ToInt32(rdr["videoid"]);
            }
            if (rdr["last_checkon"] != DBNull.Value)
            {
                keyword.LastCheckon = Convert.ToDateTime(rdr["last_checkon"]);
            }
            if (rdr["parentid"] != DBNull.Value)
            {
                keyword.ParentID = Convert.ToInt32(rdr["parentid"]);
            }
            keyword.KeyWordRank = new KeywordManager.KeywordRank();
            keyword.KeyWordRank.ID = 0;
            if (rdr["keywordrankid"] != DBNull.Value)
            {
                // TryParse writes 0 when it fails, so unparseable text gives 0 rather than an
                // exception.
                int.TryParse(rdr["keywordrankid"].ToString(), out keyword.KeyWordRank.ID);
            }
            if (rdr["keywordid"] != DBNull.Value)
            {
                keyword.KeyWordRank.KeywordID = Convert.ToInt32(rdr["keywordid"]);
            }
            keyword.KeyWordRank.Date = DateTime.MinValue;
            if (rdr["rankdate"] != DBNull.Value)
            {
                // A date that does not parse leaves Date at DateTime.MinValue, which is what
                // TryParse writes on failure.
                DateTime.TryParse(rdr["rankdate"].ToString(), out keyword.KeyWordRank.Date);
            }
            if (rdr["ytrank"] != DBNull.Value)
            {
                int.TryParse(rdr["ytrank"].ToString(), out keyword.KeyWordRank.YTRank);
            }
            if (rdr["gorank"] != DBNull.Value)
            {
                int.TryParse(rdr["gorank"].ToString(), out keyword.KeyWordRank.GORank);
            }
            return keyword;
        }

        /// <summary>
        /// Reads only keyword columns, so it works on plain SELECT * FROM keyword rows. KeyWordRank
        /// stays default, with ID 0 and a null RegionRanks.
        /// </summary>
        private static KeywordManager.Keyword getOnlykeyword(SQLiteDataReader rdr)
        {
            KeywordManager.Keyword keyword = new KeywordManager.Keyword();
            if (rdr["ID"] != DBNull.Value)
            {
                keyword.ID = Convert.ToInt32(rdr["ID"]);
            }
            if (rdr["keyword"] != DBNull.Value)
            {
                keyword.Name = rdr["keyword"].ToString();
            }
            if (rdr["owner"] != DBNull.Value)
            {
                keyword.Owner = (KeywordManager.Owner) Enum.Parse(typeof(KeywordManager.Owner), rdr["owner"].ToString());
            }
            if (rdr["videoid"] != DBNull.Value)
            {
                keyword.VideoID = Convert.ToInt32(rdr["videoid"]);
            }
            if (rdr["last_checkon"] != DBNull.Value)
            {
                // Convert.ToDateTime parses the stored text, such as a YYYY-MM-DD value written by
                // date('now','localtime'), and throws on text it cannot read.
                keyword.LastCheckon = Convert.ToDateTime(rdr["last_checkon"]);
            }
            if (rdr["parentid"] != DBNull.Value)
            {
                keyword.ParentID = Convert.ToInt32(rdr["parentid"]);
            }
            return keyword;
        }

        /// <summary>
        /// Each field is parsed with TryParse, so an unparseable value gives 0. ChangeRank is not a
        /// column and stays 0.
        /// </summary>
        private static KeywordManager.RegionRank getregionrank(SQLiteDataReader rdr)
        {
            KeywordManager.RegionRank regionrank = new KeywordManager.RegionRank();
            if (rdr["id"] != DBNull.Value)
            {
                int.TryParse(rdr["id"].ToString(), out regionrank.Id);
            }
            if (rdr["keywordrankid"] != DBNull.Value)
            {
                int.TryParse(rdr["keywordrankid"].ToString(), out regionrank.KeywordRankID);
            }
            if (rdr["region"] != DBNull.Value)
            {
                int.TryParse(rdr["region"].ToString(), out regionrank.RegionID);
            }
            if (rdr["rank"] != DBNull.Value)
            {
                int.TryParse(rdr["rank"].ToString(), out regionrank.Rank);
            }
            return regionrank;
        }

        /// <summary>
        /// Builds a rank from keywordrank columns only. ChangeGORank and ChangeYTRank stay 0, and
        /// RegionRanks stays null, until a caller fills them.
        /// </summary>
        private static KeywordManager.KeywordRank getkeywordrank(SQLiteDataReader rdr)
        {
            KeywordManager.KeywordRank rank = new KeywordManager.KeywordRank();
            rank.ID = 0;
            if (rdr["keywordrankid"] != DBNull.Value)
            {
                int.TryParse(rdr["keywordrankid"].ToString(), out rank.ID);
            }
            if (rdr["keywordid"] != DBNull.Value)
            {
                rank.KeywordID = Convert.ToInt32(rdr["keywordid"]);
            }
            rank.Date = DateTime.MinValue;
            if (rdr["rankdate"] != DBNull.Value)
            {
                DateTime.TryParse(rdr["rankdate"].ToString(), out rank.Date);
            }
            if (rdr["ytrank"] != DBNull.Value)
            {
                int.TryParse(rdr["ytrank"].ToString(), out rank.YTRank);
            }
            if (rdr["gorank"] != DBNull.Value)
            {
                int.TryParse(rdr["gorank"].ToString(), out rank.GORank);
            }
            return rank;
        }

        /// <summary>
        /// Returns every rank row of the given keywords within the last days days. Each row carries
        /// its changes against the same keyword's previous row in that window, along with its
        /// region ranks.
        /// </summary>
        public static List<KeywordManager.KeywordRank> GetKeywordRank(List<int> keywordID, int days)
        {
            string ids = string.Join(",", keywordID);
            List<KeywordManager.KeywordRank> list = new List<KeywordManager.KeywordRank>();
            // rankdate is compared as text with a date string, which sorts correctly for
            // YYYY-MM-DD values. With days 7, rows dated exactly seven days before DATE('now'), a
            // UTC date, are left out; that day plus the six after it remain.
            string query = "SELECT * FROM [keywordrank]  WHERE [keywordrank].[keywordid] IN (" + ids + ") AND rankdate > (SELECT DATE('now', '-" + days.ToString() + " day')) ORDER BY keywordrank.rankdate ASC";
            using (SQLiteConnection c = DBManager.GetConnection())
            {
                using (SQLiteCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = query;
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.HasRows)
                        {
                            while (rdr.Read())
                            {
                                list.Add(KeywordManager.getkeywordrank(rdr));
                            }
                        }
                    }
                }
            }
            // The region rows of every loaded rank are fetched at once and split per rank below.
            ids = string.Join(",", list.Select(x => x.ID));
            query = "SELECT * FROM keywordregion WHERE keywordregion.keywordrankid IN (" + ids + ")";
            List<KeywordManager.RegionRank> regionRanks = new List<KeywordManager.RegionRank>();
            using (SQLiteConnection c = DBManager.GetConnection())
            {
                SQLiteCommand cmd = c.CreateCommand();
                cmd.CommandText = query;
                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    if (rdr.HasRows)
                    {
                        while (rdr.Read())
                        {
                            regionRanks.Add(KeywordManager.getregionrank(rdr));
                        }
                    }
                }
            }
            
            List<KeywordManager.KeywordRank> result = new List<KeywordManager.KeywordRank>();

            // The rows are re-sorted by keyword, each newest first, so that list[i + 1] is the
            // same keyword's row just before list[i]. A keyword's last row has no predecessor and
            // keeps changes of 0.
            list = list.OrderBy(x => x.KeywordID).ThenByDescending(x => x.Date).ToList();

            for (int i = 0; i < list.Count; i++)
            {
                KeywordManager.KeywordRank rank = list[i];
                // Default with ID 0. It stays that way for a keyword's oldest row in the window,
                // and that row then gets no region comparison.
                KeywordManager.KeywordRank previousRank = new KeywordManager.KeywordRank();
                // changed is a struct copy. The change values are set on the copy that goes into
                // result, not on the entry in list.
                KeywordManager.KeywordRank changed = rank;
                // The neighbour counts only if it belongs to the same keyword. YTRank 4 here and 9
                // on the row before gives ChangeYTRank -5, that is, a smaller rank number.
                if ((i + 1) < list.Count && list[i + 1].KeywordID == rank.KeywordID)
                {
                    changed.ChangeGORank = list[i].GORank - list[i + 1].GORank;
                    changed.ChangeYTRank = list[i].YTRank - list[i + 1].YTRank;
                    previousRank = list[i + 1];
                }
                changed.RegionRanks = new List<KeywordManager.RegionRank>();
                // Region changes are computed only when the previous row's ID is above 1.
                // Otherwise, including for the oldest row, this rank's own region rows are taken
                // with ChangeRank 0.
                if (previousRank.ID > 1)
                {
                    List<KeywordManager.RegionRank> current = regionRanks.Where(x=>x.KeywordRankID == rank.ID).ToList();

                    List<KeywordManager.RegionRank> source = regionRanks.Where(x => x.KeywordRankID == previousRank.ID).ToList();

                    // A region is added only when it also appears in the previous row, once for
                    // each match. A region missing from the previous day is therefore left out
                    // here, unlike in GetKeywordCollection, which keeps it.
                    for (int j = 0; j < current.Count; j++)
                    {
                        for (int k = 0; k < source.Count; k++)
                        {
                            if (current[j].RegionID == source[k].RegionID)
                            {
                                KeywordManager.RegionRank regionrank = current[j];
                                regionrank.ChangeRank = current[j].Rank - source[k].Rank;
                                changed.RegionRanks.Add(regionrank);
                            }
                        }
                    }
                }
                else
                {
                    changed.RegionRanks = regionRanks.Where(x=>x.KeywordRankID == rank.ID).ToList();

                }
                // result keeps list's order: grouped by keyword id, newest first within each
                // group.
                result.Add(changed);
            }
            return result;
        }

        /// <summary>
        /// The rank id is read before the rank rows are deleted, because it is needed afterward to
        /// remove the region rows. The region rows of every other rank row of the keyword go too,
        /// since no rank row is left for them.
        /// </summary>
        public static void DeleteKeyword(int keywordId)
        {
            string query = "DELETE FROM keyword where id = @keywordId";
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordId", keywordId } });
            query = "select keywordrank.keywordrankid from keywordrank where keywordid=@keywordid LIMIT 1";
            object rankId = DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordid", keywordId } });
            query = "DELETE FROM keywordrank where keywordid = @keywordId";
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordId", keywordId } });
            // The NOT IN clause removes region rows whose rank row no longer exists, for any
            // keyword and not only this one.
            query = "DELETE FROM keywordregion where keywordrankid = @keywordId OR keywordrankid NOT IN (SELECT keywordrankid FROM keywordrank)";
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordId", Convert.ToInt32(rankId)} });
            // The caches are cleared so the deleted keyword drops out of the next read.
            _keywordCompetitor = null;
            _keywordSelf = null;
        }

        public static void DeleteKeyword(int videoid, int parentid)
        {
            // Looks the keyword up by video id only. When several keywords point to the video,
            // only the one the query returns first is removed, together with its ranks.
            string query = "select keyword.id from keyword where videoid=@keywordid";
            object keywordId = DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordid", videoid} });
            query = "DELETE FROM keyword where id = @keywordId";
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordId", Convert.ToInt32(keywordId) } });
            query = "select keywordrank.keywordrankid from keywordrank where keywordid=@keywordid LIMIT 1";
            object rankId = DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordid", Convert.ToInt32(keywordId) } });
            query = "DELETE FROM keywordrank where keywordid = @keywordId";
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordId", Convert.ToInt32(keywordId) } });
            // As in DeleteKeyword(int), region rows left without a rank row are removed for every
            // keyword.
            query = "DELETE FROM keywordregion where keywordrankid = @keywordId OR keywordrankid NOT IN (SELECT keywordrankid FROM keywordrank)";
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object> { { "keywordId", Convert.ToInt32(rankId)} });
            _keywordCompetitor = null;
            _keywordSelf = null;
        }

        public static void ExportKeywords(string filepath)
        {
            // Exports only top-level Self keywords, each with its newest rank and region ranks.
            // They are loaded directly rather than through the cached property.
            List<KeywordManager.Keyword> keywords = KeywordManager.GetKeywordCollection(KeywordManager.Owner.Self, int.MaxValue, 0, 0);
            // The current account's regions define the region columns. Their order in Values is
            // used for both the header and every row.
            Dictionary<int, RegionManager.Region> regions = RegionManager.GetRegionCollectionByAccount(AccountManager.GetAccountSettings().Id);
            using (StreamWriter writer = new StreamWriter(new FileStream(filepath, FileMode.Create, FileAccess.Write)))
            {
                CsvHelper.CsvWriter csv = new CsvHelper.CsvWriter(writer);
                csv.Configuration.HasHeaderRecord = true;
                csv.WriteField("Keyword");
                csv.WriteField("Video Title");
                csv.WriteField("Video URL");
                csv.WriteField("Total Views");
                csv.WriteField("Change Change");
                csv.WriteField("Youtube WordWide");
                csv.WriteField("Google WordWide");
                foreach (RegionManager.Region region in regions.Values)
                {
                    csv.WriteField(region.DisplayName);
                }
                csv.NextRecord();
                foreach (KeywordManager.Keyword keyword in keywords)
                {
                    VideoManager.Video video = VideoManager.GetVideo(keyword.VideoID);
                    csv.WriteField(keyword.Name);
                    csv.WriteField(video.Title);
                    csv.WriteField("https://www.youtube.com/watch?v=" + video.URL);
                    csv.WriteField(video.ViewCount);
                    csv.WriteField(video.ChangeViews);
                    // A rank of 0 is written as "Not in top 100".
                    if (keyword.KeyWordRank.YTRank == 0)
                    {
                        csv.WriteField("Not in top 100");
                    }
                    else
                    {
                        csv.WriteField(keyword.KeyWordRank.YTRank.ToString());
                    }
                    if (keyword.KeyWordRank.GORank == 0)
                    {
                        csv.WriteField("Not in top 100");
                    }
                    else
                    {
                        csv.WriteField(keyword.KeyWordRank.GORank.ToString());
                    }
                    // A keyword without region rows ends its record after the Google column, with
                    // no region cells.
                    if (keyword.KeyWordRank.RegionRanks.Count > 0)
                    {
                        KeywordManager.WriteRegionRanks(csv, keyword, regions);
                    }
                    csv.NextRecord();
                }
                csv.Dispose();
                writer.Close();
                writer.Dispose();
            }
        }

        /// <summary>
        /// Writes a CSV of Competition keywords: all of them, or a single one when keywordid is
        /// set, plus the children of parentid when one is given.
        /// </summary>
        public static void ExportCompetitionKeywords(string filepath, int keywordid, int parentid)
        {
            Dictionary<int, RegionManager.Region> regions = RegionManager.GetRegionCollectionByAccount(AccountManager.GetAccountSettings().Id);
            using (StreamWriter writer = new StreamWriter(new FileStream(filepath, FileMode.Create, FileAccess.Write)))
            {
                CsvHelper.CsvWriter csv = new CsvHelper.CsvWriter(writer);
                csv.Configuration.HasHeaderRecord = true;
                csv.WriteField("Keyword");
                csv.WriteField("Video Title");
                csv.WriteField("Video URL");
                csv.WriteField("Total Views");
                csv.WriteField("Change Change");
                csv.WriteField("Youtube WordWide");
                csv.WriteField("Google WordWide");
                foreach (RegionManager.Region region in regions.Values)
                {
                    csv.WriteField(region.DisplayName);
                }
                csv.NextRecord();
                VideoManager.Video video =  new VideoManager.Video();
                // With keywordid above 0 this loads that one keyword. With 0 it loads all
                // Competition keywords, newest first.
                List<KeywordManager.Keyword> keywords = KeywordManager.GetKeywordCollection(KeywordManager.Owner.Competition, int.MaxValue, keywordid, 0);
                // When parentid is 0, this call would repeat the previous query, so it runs only
                // for a parent.
                if (parentid > 0)
                    keywords.AddRange(KeywordManager.GetKeywordCollection(KeywordManager.Owner.Competition, int.MaxValue, keywordid, parentid));
                if (keywords.Count > 0)
                {
                    foreach (KeywordManager.Keyword keyword in keywords)
                    {
                        video = VideoManager.GetVideo(keyword.VideoID);
                        // Keywords whose video lookup returns null are skipped and get no record.
                        if (video != null)
                        {
                            csv.WriteField(keyword.Name);
                            csv.WriteField(video.Title);
                            csv.WriteField("https://www.youtube.com/watch?v=" + video.URL);
                            csv.WriteField(video.ViewCount);
                            csv.WriteField(video.ChangeViews);
                            // As in ExportKeywords, a rank of 0 is written as text instead of a
                            // number.
                            if (keyword.KeyWordRank.YTRank == 0)
                            {
                                csv.WriteField("Not in top 100");
                            }
                            else
                            {
                                csv.WriteField(keyword.KeyWordRank.YTRank.ToString());
                            }
                            if (keyword.KeyWordRank.GORank == 0)
                            {
                                csv.WriteField("Not in top 100");
                            }
                            else
                            {
                                csv.WriteField(keyword.KeyWordRank.GORank.ToString());
                            }
                            if (keyword.KeyWordRank.RegionRanks.Count > 0)
                            {
                                KeywordManager.WriteRegionRanks(csv, keyword, regions);
                            }
                            csv.NextRecord();
                        }
                    }
                    csv.Dispose();
                    writer.Close();
                    writer.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes one cell per region of the header, in its order: the region's first rank, which
        /// is its newest, or an empty cell when the region has none.
        /// </summary>
        static void WriteRegionRanks(CsvHelper.CsvWriter csv, KeywordManager.Keyword keyword, Dictionary<int, RegionManager.Region> regions)
        {
            foreach (RegionManager.Region region in regions.Values)
            {
                List<KeywordManager.RegionRank> ranks = keyword.KeyWordRank.RegionRanks.Where(x => x.RegionID == region.RegionID).ToList();
                if (ranks.Count == 0)
                {
                    csv.WriteField("");
                }
                else if (ranks[0].Rank == 0)
                {
                    // A stored region rank of 0 is shown as "Not in top 100", as in the world-wide
                    // columns.
                    csv.WriteField("Not in top 100");
                }
                else
                {
                    csv.WriteField(ranks[0].Rank.ToString());
                }
            }
        }

        /// <summary>
        /// Chooses the column that GetKeyword searches: ID for keyword.id, Name for the keyword
        /// text.
        /// </summary>
        public enum KeyowrdBY
        {
            Name,
            ID
        }

        /// <summary>
        /// A value type, so assigning or passing it copies every field. The RegionRanks list inside
        /// KeyWordRank is still shared by reference between copies.
        /// </summary>
        public struct Keyword
        {
            public int ID;
            public string Name;
            public KeywordManager.Owner Owner;
            public int VideoID;
            /// <summary>
            /// 0 marks a top-level keyword; Self collection reads filter on it.
            /// </summary>
            public int ParentID;
            /// <summary>
            /// Holds the local date written on insert and by UpdateLastCheckOn.
            /// </summary>
            public System.DateTime LastCheckon;
            /// <summary>
            /// The newest rank row in GetKeywordCollection results, or a default with ID 0 when the
            /// keyword is read by getOnlykeyword.
            /// </summary>
            public KeywordManager.KeywordRank KeyWordRank;
        }

        /// <summary>
        /// One keywordrank row: the world-wide ranks of one keyword on one local date.
        /// </summary>
        public struct KeywordRank
        {
            public int ID;
            public int KeywordID;
            public System.DateTime Date;
            public int YTRank;
            public int GORank;
            /// <summary>
            /// Set only in GetKeywordRank results, as this row's rank minus the previous row's
            /// rank. It is never stored.
            /// </summary>
            public int ChangeGORank;
            public int ChangeYTRank;
            /// <summary>
            /// Null on a fresh struct. GetKeywordCollection and GetKeywordRank set it to a list on
            /// every rank they return.
            /// </summary>
            public List<KeywordManager.RegionRank> RegionRanks;
        }

        public enum KeywordType
        {
            Views,
            Rank
        }

        /// <summary>
        /// Stored in the owner column as the member name and read back with Enum.Parse, so renaming
        /// a member leaves existing rows unreadable.
        /// </summary>
        public enum Owner
        {
            Self,
            Competition
        }

        /// <summary>
        /// One keywordregion row: the rank in one region under one keywordrank row.
        /// </summary>
        public struct RegionRank
        {
            public int Id;
            public int KeywordRankID;
            public int RegionID;
            public int Rank;
            /// <summary>
            /// Computed on read as this rank minus the earlier rank for the same region. It is not
            /// a column.
            /// </summary>
            public int ChangeRank;
        }
    }
}
