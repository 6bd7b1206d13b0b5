/*
 * Reads and seeds a region table of countries, each row holding an id, country name, country code
 * and display name. InsertRegion fills it from the Youtuber.YTCountryCode pairs over
 * Globals.WatchDog.ConnectionString. Most reads open DBManager.GetConnection() without arguments,
 * while GetProjectRegionCollection takes an explicit connection string. Every read maps rows
 * through Getregion, so each query must return the four columns it reads by name.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
namespace Seldatix
{
	public class RegionManager
	{
		/// <summary>
		/// Reference type whose fields stay at their defaults (0 or null) when a column is NULL or
		/// no row matches.
		/// </summary>
		public class Region
		{
			public  int RegionID;
			public string RegionName;
			public string RegionCode;
			public string DisplayName;
		}
		/// <summary>
		/// Issues one INSERT per dictionary entry, key to country_name and value to country_code,
		/// with an empty display_name; a second call sends the same rows again.
		/// </summary>
		public static void InsertRegion()
		{
			foreach (var region in Youtuber.YTCountryCode)
			{
				string query = "INSERT INTO region(country_name, country_code, display_name)VALUES(@country_name, @country_code, @display_name)";
				DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, new Dictionary<string, object>
				{
					{"country_name",region.Key },
					{"country_code",region.Value },
					{"display_name","" },
				});
			}
		}
		/// <summary>
		/// With no ORDER BY, rows come back in whatever order SQLite returns; no rows gives an
		/// empty list.
		/// </summary>
		public static List<Region> GetRegionCollection()
		{
			List<Region> regionlist = new List<Region>();
			string selectcommandText = "SELECT * FROM region";
			using (SQLiteConnection connection = DBManager.GetConnection())
			{
				SQLiteCommand cmd = new SQLiteCommand(selectcommandText, connection);
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							Region region = Getregion(reader);
							regionlist.Add(region);
						}
					}
				}
			}
			return regionlist;
		}
		/// <summary>
		/// The CROSS JOIN filtered by region.id = accountRegion.regid acts as an inner join,
		/// keeping only regions linked to the account. Results are keyed by RegionID, so if a
		/// region is linked to the account twice, Dictionary.Add throws ArgumentException.
		/// </summary>
		public static Dictionary<int,Region> GetRegionCollectionByAccount(int AccountID )
		{
			Dictionary<int,Region> regionlist = new Dictionary<int, Region>();
			string selectcommandText = "SELECT region.id,region.display_name,region.country_code,region.country_name from region CROSS JOIN accountRegion where region.id = accountRegion.regid AND accountRegion.accid = @id ORDER BY region.country_name ASC";
			using (SQLiteConnection connection = DBManager.GetConnection())
			{
				SQLiteCommand cmd = new SQLiteCommand(selectcommandText, connection);
				cmd.Parameters.AddWithValue("id", AccountID);
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							Region region = Getregion(reader);
							regionlist.Add(region.RegionID, region);
						}
					}
				}
			}
			return regionlist;
		}
		/// <summary>
		/// Same mapping as GetRegionCollection, but against the given database and sorted by
		/// country name.
		/// </summary>
		public static List<Region> GetProjectRegionCollection(string connectionstring)
		{
			List<Region> regionlist = new List<Region>();
			string selectcommandText = "SELECT * FROM region ORDER BY region.country_name ASC";
			using (SQLiteConnection connection = DBManager.GetConnection(connectionstring))
			{
				SQLiteCommand cmd = new SQLiteCommand(selectcommandText, connection);
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							Region region = Getregion(reader);
							regionlist.Add(region);
						}
					}
				}
			}
			return regionlist;
		}
		/// <summary>
		/// An unmatched id returns a new Region with RegionID 0.
		/// </summary>
		public static Region GetRegionProperty(int id)
		{
			Region Region = new Region();
			string selectcommandText = "SELECT * FROM region WHERE id=@id ORDER BY region.country_name ASC";
			using (SQLiteConnection connection = DBManager.GetConnection())
			{
				SQLiteCommand cmd = new SQLiteCommand(selectcommandText, connection);
				cmd.Parameters.AddWithValue("id", id);
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							Region = Getregion(reader);
						}
					}
				}
			}
			return Region;
		}
		public static Region GetRegionByDisplayName(string name)
		{
			Region Region = new Region();
			string selectcommandText = "SELECT * FROM region WHERE display_name=@id ORDER BY region.country_name ASC";
			using (SQLiteConnection connection = DBManager.GetConnection())
			{
				SQLiteCommand cmd = new SQLiteCommand(selectcommandText, connection);
				cmd.Parameters.AddWithValue("id", name);
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					if (reader.HasRows)
					{
						while (reader.Read())
						{
							Region = Getregion(reader);
						}
					}
				}
			}
			return Region;
		}
		/// <summary>
		/// id is parsed from its string form with int.Parse, which throws if the value is not an
		/// integer.
		/// </summary>
		private static Region Getregion(SQLiteDataReader reader)
		{
			Region Region = new Region();
			if (reader["id"] != DBNull.Value)
			{
				Region.RegionID = int.Parse(reader["id"].ToString());
			}
			if (reader["country_name"] != DBNull.Value)
			{
				Region.RegionName = reader["country_name"].ToString();
			}
			if (reader["country_code"] != DBNull.Value)
			{
				Region.RegionCode = reader["country_code"].ToString();
			}
			if (reader["display_name"] != DBNull.Value)
			{
				Region.DisplayName = reader["display_name"].ToString();
			}
			return Region;
		}
	}
}
