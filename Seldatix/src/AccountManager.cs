/*
 * Keeps a single account record, its region links and per-region change timestamps in SQLite
 * tables, using DBManager helpers and the WatchDog connection string. GetAccountSettings reads the
 * account row with the highest ID and attaches the channel from ChannelManager. InsertAccountName
 * builds on that read: it inserts a row only while no account exists, then reads the row back.
 * Region links and ChangeRegion rows each run a count query before writing, so there is at most
 * one row per account and region. An existing ChangeRegion row has only its datetime updated.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Seldatix
{
    public class AccountManager
    {
        /// <summary>
        /// Id and Name come from the account table, but Channel is always filled from
        /// ChannelManager rather than from that row.
        /// </summary>
        public struct Account { public int Id; public string Name; public ChannelManager.Channel Channel; }
        public struct ChangeRegion { public int AccountId; public int RegionID; public DateTime LastDatetime; }

        /// <summary>
        /// Get current account settings
        /// </summary>
        /// <returns></returns>
        public static Account GetAccountSettings()
        {
            // If the table is empty the loop never runs, so Id stays 0 and Name stays null;
            // InsertAccountName treats Id 0 as "no account yet".
            string sqlCommand = "SELECT * FROM account ORDER BY ID DESC LIMIT 1";
            Account acc = new Account();
            using (SQLiteConnection cn = DBManager.GetConnection(Globals.WatchDog.ConnectionString))
            {
                SQLiteCommand cm = cn.CreateCommand();
                cm.CommandText = sqlCommand;
                using (SQLiteDataReader reader = cm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        acc.Id = Convert.ToInt32(reader["ID"]);
                        acc.Name = reader["account_name"].ToString();
                    }
                }
            }
            // The channel is attached even when no account row was found.
            acc.Channel = ChannelManager.GetChannel(ChannelManager.Owner.MyChannel);
            return acc;
        }

        /// <summary>
        /// Insert account name in database. This is a one-time insert and there is no other update or remove method for it
        /// </summary>
        /// <param name="acc"></param>
        /// <returns></returns>
        public static Account InsertAccountName(Account acc)
        {
            // Reading first makes this a one-time insert: once any account row exists, later calls
            // write nothing.
            Account dbAcc = GetAccountSettings();
            if (dbAcc.Id == 0)
            {
                string sqlInsert = "Insert into account(account_name) values(@accName)";
                DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, sqlInsert, new Dictionary<string, object> { { "accName", acc.Name } });
                // The channel is saved separately through ChannelManager, since the account insert
                // stores only the name.
                ChannelManager.InsertorUpdateChannel(new List<ChannelManager.Channel>() { acc.Channel }, false, false);
                // Reading back returns the ID the database assigned to the new row, rather than
                // the zero Id carried in acc.
                return GetAccountSettings();
            }
            // The stored account is returned as is, and the name in acc is ignored.
            return dbAcc;
        }

        /// <summary>
        /// Checks the existence of account's regions in DB
        /// </summary>
        /// <param name="accid"></param>
        /// <param name="regionid"></param>
        /// <returns></returns>
        static bool IsAccountRegionExist(int accid, int regionid)
        {
            string sqlSelect = "select count(id) from accountregion where accid = @accid and regid =@regid";
            // A count above zero means the link exists; duplicate rows would still count as
            // existing.
            return Convert.ToInt32(DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, sqlSelect, new Dictionary<string, object> { { "accid", accid }, { "regid", regionid } })) > 0;
        }

        public static bool InsertAccountRegion(int accid, int regionid)
        {
            bool result = false;
            // The result is false both when the link already exists and when the insert affects no
            // rows, so callers cannot tell these cases apart.
            if (!IsAccountRegionExist(accid, regionid))
            {
                string sqlInsert = "Insert into accountregion (accid, regid) values (@accid, @regid)";
                result = DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, sqlInsert, new Dictionary<string, object> { { "accid", accid }, { "regid", regionid } }) > 0;
            }
            return result;
        }
        /// <summary>
        /// Gets the changeRegion from the database
        /// </summary>
        /// <param name="AccountID">The Id of account</param>
        /// <returns></returns>
        public static Dictionary<int,ChangeRegion> GetChangeRegion(int AccountID)
        {
            Dictionary<int, ChangeRegion> result = new Dictionary<int, ChangeRegion>();
            string sqlSelect = "SELECT * FROM ChangeRegion WHERE AccountID=@id";
            // This uses the parameterless GetConnection overload, unlike the other queries, which
            // pass the WatchDog connection string.
            using (SQLiteConnection con = DBManager.GetConnection())
            {

                SQLiteCommand cmd = new SQLiteCommand(sqlSelect, con);
                cmd.Parameters.AddWithValue("id", AccountID);

                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            ChangeRegion change = new ChangeRegion();
                            // A null or unparsable column leaves the field at its default, so a
                            // row with a null regionID is keyed under region 0.
                            if (reader["AccountID"] != DBNull.Value) { int.TryParse(reader["AccountID"].ToString(), out change.AccountId); }
                            if (reader["regionID"] != DBNull.Value) { int.TryParse(reader["regionID"].ToString(), out change.RegionID); }
                            if (reader["datetime"] != DBNull.Value) { change.LastDatetime = Convert.ToDateTime(reader["datetime"]); }
                            // When several rows share a region, the row read last wins. For
                            // example, rows (region 5, t1) and then (region 5, t2) leave key 5
                            // holding t2.
                            if (result.ContainsKey(change.RegionID))
                            {
                                result.Remove(change.RegionID);
                            }
                            result.Add(change.RegionID,change);

                        }
                    }

                }
            }

            return result;
        }
        /// <summary>
        /// Inserts a change region into database, or updates its date if it already exists
        /// </summary>
        /// <param name="r">The change region</param>
        /// <returns></returns>
        public static bool InsertChangeRegion(ChangeRegion r)
        {

            string sqlSelect = "select count(regionID) from ChangeRegion WHERE AccountID=@ID and regionID=@rid";
            int count = Convert.ToInt32(DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, sqlSelect, new Dictionary<string, object> { { "ID", r.AccountId }, { "rid", r.RegionID } }));
            bool result = false;
            // Only a missing row is inserted, and the return value then reports whether the insert
            // affected any rows.
            if (count == 0)
            {
                sqlSelect = "Insert into ChangeRegion (AccountID,regionID, datetime) values (@accid, @regid, @datetime)";
               result = DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, sqlSelect, new Dictionary<string, object> { { "accid", r.AccountId }, { "regid", r.RegionID }, { "datetime", r.LastDatetime } }) > 0;
                return result;
            }
            else
            {
                // On the update path result stays false, so false can mean "existing row updated"
                // as well as "nothing inserted".
                UpdateRegionrank(r);
            }
            return result;
        }
        /// <summary>
        /// Updates the date of the last change to the region
        /// </summary>
        /// <param name="r"></param>
        public static void UpdateRegionrank(ChangeRegion r)
        {
            // Only the timestamp is changed; the account and region identify the row.
            string sqlupdate = "UPDATE ChangeRegion SET datetime=@date WHERE AccountID=@ID and regionID=@rid";
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, sqlupdate, new Dictionary<string, object> { { "date", r.LastDatetime }, { "ID", r.AccountId }, { "rid", r.RegionID } });

        }

        /// <summary>
        /// Remove changeRegion by AccountID
        /// </summary>
        /// <param name="accountid">The Id of account</param>
        public static void DeleteChangeRegion(int accountid)
        {
            // Removes every ChangeRegion row for the account, but leaves its accountregion links
            // in place; DeleteAccountRegions removes those.
            string sqlDelete = "DELETE FROM ChangeRegion WHERE AccountID=@accid";
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, sqlDelete, new Dictionary<string, object> { { "accid", accountid } });
        }

        /// <summary>
        /// Remove the regions for selected account
        /// </summary>
        /// <param name="AccountID">The account ID</param>
        public static void DeleteAccountRegions(int AccountID)
        {
            string sqlDelete = "DELETE FROM accountregion WHERE accid=@accid";
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, sqlDelete, new Dictionary<string, object> { { "accid", AccountID } });
        }

        /// <summary>
        /// Changes the account name in the DB
        /// </summary>
        /// <param name="account">Account</param>
        /// <param name="accountName">New Account Name</param>
        /// <returns></returns>
        public static Account SetAccountName(Account account, string accountName)
        {
            // The channel URL is rewritten from account.Channel.URL, so Channel must be non-null
            // or this line throws.
            string sqlUpdate = "UPDATE account  SET account_name = @name, channelurl = @channelurl WHERE ID = @ID";
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, sqlUpdate,
                new Dictionary<string, object> {
                    {"name", accountName},
                    {"ID", account.Id},
                    {"channelurl",account.Channel.URL }
                });

            // Account is a struct passed by value, so only the returned copy carries the new name;
            // the caller's variable stays unchanged unless it is reassigned from the result.
            account.Name = accountName;

            return account;
        }
    }
}
