/*
 * Collects channels related to a starting channel by scraping channel pages, storing progress in
 * the routechannel and relatedchannel tables. GetRelatedChannel records the starting channel as a
 * route with a target count and first yields the related channels already stored for it. It then
 * scrapes the starting page's Related channels block, then the pages of unchecked channels in list
 * order, until the list reaches the target. Each new channel is inserted under the route ID and
 * yielded with the URL and title of the page that listed it.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Net;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using System.Linq;
namespace Seldatix
{
	public class RelatedChannelManager
	{
		/// <summary>
		/// One result: a found channel plus the URL and title of the route or channel whose page
		/// listed it.
		/// </summary>
		public class RelatedData
		{
			public string URL;
			public string Title;
			public Channel Channel;
		}
		public static bool CheckedALL = false;
		/// <summary>
		/// An iterator, so nothing runs until enumeration starts and database writes happen as
		/// items are pulled; stopping enumeration early stops the crawl.
		/// </summary>
		public static IEnumerable<RelatedData> GetRelatedChannel(string channelID, int limit)
		{
			RouteChannel rc = GetRouteChannel(channelID);
			// ID 0 means no stored route for this channel, so a new one is built with its title
			// taken from ChannelManager.
			if (rc.ID == 0)
			{
				rc = new RouteChannel
				{
					Target = limit,
					Title = ChannelManager.GetChannel(channelID).FirstOrDefault().Title,
					URL = channelID,
				};
			}
			else if (rc.Target != limit)
			{
				rc.Target = limit;
			}
			rc.ID = InsertOrUpdateRouteChannel(rc);
			// Stored channels are yielded first and also seed the duplicate-by-URL check used
			// below.
			var channels = GetChannel(rc.ID, limit).Take(limit).ToList();
			rc.ID = InsertOrUpdateRouteChannel(rc);
			foreach (Channel channel in channels)
			{
				yield return new RelatedData { Channel = channel, URL = rc.URL, Title = rc.Title };
			}
			List<string> alreadyScanned = new List<string>();
			foreach (var item in GetChannelsFromURL(rc.URL))
			{
				if (channels.Count >= limit)
				{
					break;
				}
				alreadyScanned.Add(rc.URL);
				if (!(channels.Exists(x => x.URL == item.URL)))
				{
					channels.Add(item);
					InsertRelatedChannel(item, rc.ID);
					yield return new RelatedData { Channel = item, URL = rc.URL, Title = rc.Title };
				}
			}
			// channels.Count is re-read on each pass, so channels appended inside the loop are
			// visited later in breadth-first order. Example with limit 5: two stored channels plus
			// one from the start page make 3, and scraping channels[0] can add two more, after
			// which no further page is scraped.
			for (int i = 0; i < channels.Count; i++)
			{
				var ch = channels[i];
				// Once the list is full, the channels left unchecked stay so for a later run.
				if (!ch.Checked && channels.Count < limit)
				{
					// The channel is marked checked before its page is fetched, so a page that
					// fails to load still counts as checked when it is read back on later runs.
					UpdateRelatedChannel(ch, true);
					foreach (var link in GetChannelsFromURL(ch.URL))
					{
						if (channels.Count >= limit)
						{
							break;
						}
						alreadyScanned.Add(ch.URL);
						if (!(channels.Exists(x => x.URL == link.URL)))
						{
							channels.Add(link);
							InsertRelatedChannel(link, rc.ID);
							// Yielded with the parent channel's URL and title rather than the
							// route's.
							yield return new RelatedData { Channel = link, URL = ch.URL, Title = ch.Title };
						}
					}
				}
			}
		}
		/// <summary>
		/// A trimmed value starting with UC, in any case, is treated as a channel ID, and anything
		/// else as a user name: "UCabc" becomes YT_PAGE_URL + "channel/UCabc". Any exception from
		/// the request or the parsing returns an empty list.
		/// </summary>
		public static List<Channel> GetChannelsFromURL(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return new List<Channel>();
			}
			List<Channel> channels = new List<Channel>();
			try
			{
				string page = "";
				if (string.IsNullOrEmpty(url) || url.Trim().Length == 0)
					return channels;
				else if (url.ToUpper().Trim().StartsWith("UC"))
					page = Globals.YT_PAGE_URL + "channel/" + url;
				else
					page = Globals.YT_PAGE_URL + "user/" + url;
				HttpWebRequest HttpWReq = (HttpWebRequest)WebRequest.Create(page);
				HttpWReq.CookieContainer = new CookieContainer();
				// The PREF cookie's hl=en asks for English text, which the Related channels
				// heading match below depends on.
				HttpWReq.CookieContainer.Add(new Cookie()
				{
					Domain = ".youtube.com",
					Path = "/",
					Name = "PREF",
					Value = "hl=en&f5=30&f1=50000000"
				});
				HttpWebResponse HttpWResp = (HttpWebResponse)HttpWReq.GetResponse();
				var source = new HtmlParser().ParseDocument(HttpWResp.GetResponseStream());
				HttpWResp.Close();
				var modules = source.QuerySelectorAll(".branded-page-related-channels");
				foreach (IElement item in modules)
				{
					var moduleTitle = item.QuerySelector(".branded-page-module-title");
					string heading = moduleTitle?.TextContent;
					// Only modules whose title contains the case-sensitive text Related channels
					// are read.
					if (!string.IsNullOrEmpty(heading) && heading.IndexOf("Related channels") != -1)
					{
						var links = item.QuerySelectorAll(".yt-uix-tile-link");
						foreach (IElement link in links)
						{
							string title = link.TextContent;
							string relatedlink = link.Attributes["href"]?.Value;
							string channellink = Globals.GetChannelString(relatedlink);
							if (relatedlink.Contains("/user/"))
							{
								channellink = ChannelManager.GetChannelIdFromUserName(channellink);
							}
							// Removes duplicates by resolved URL within one page, keeping the
							// first title seen.
							if (!channels.Any(x => x.URL == channellink))
							{
								Channel ch = new Channel();
								ch.Title = title;
								ch.URL = channellink;
								channels.Add(ch);
							}
						}
					}
				}
				return channels;
			}
			catch (Exception)
			{
				return new List<Channel>();
			}
		}
		/// <summary>
		/// The starting channel's row; ID 0 means not stored, and Target is the limit from the
		/// latest request.
		/// </summary>
		public struct RouteChannel
		{
			public int ID;
			public string Title;
			public string URL;
			public int Target;
		}
		/// <summary>
		/// A value type, so list entries are copies; UpdateRelatedChannel changes the stored
		/// checked flag, not the Checked field of the item in the list.
		/// </summary>
		public struct Channel
		{
			public int ID;
			public int ChannelID;
			public string Title;
			public string URL;
			public bool Checked;
			public DateTime PublishAt;
			public long TotalYoutubeVideos;
			public long ViewCount;
			public long SubscriberCount;
		}
		/// <summary>
		/// ChannelID is filled from route_channelID, so it holds the route's ID, and ID stays 0.
		/// totalFetch is an int, so the concatenated LIMIT can only be a number.
		/// </summary>
		static List<Channel> GetChannel(int routeChannelID, int totalFetch)
		{
			string selectCommandText = "SELECT * FROM relatedchannel WHERE route_channelID = @routechannelId LIMIT " + totalFetch;
			List<Channel> channels = new List<Channel>();
			using (SQLiteConnection connection = DBManager.GetConnection())
			{
				SQLiteCommand cmd = connection.CreateCommand();
				cmd.CommandText = selectCommandText;
				cmd.Parameters.AddWithValue("@routechannelId", routeChannelID);
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						Channel channel = new Channel();
						channel.ChannelID = Convert.ToInt32(reader["route_channelID"]);
						channel.Title = reader["title"].ToString();
						channel.URL = Convert.ToString(reader["url"]);
						channel.Checked = Convert.ToBoolean(reader["checked"]);
						channels.Add(channel);
					}
				}
			}
			return channels;
		}
		/// <summary>
		/// Looks up the route and URL pair first and inserts only when that lookup converts to 0;
		/// returns true only when a row was inserted, so a pair already stored gives false.
		/// </summary>
		static bool InsertRelatedChannel(Channel channel, int routechannelID)
		{
			bool result = false;
			string insertCommandText = "SELECT route_channelID FROM relatedchannel WHERE route_channelID =@chid AND url = @url";
			int id = Convert.ToInt32(DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, insertCommandText, new Dictionary<string, object>
			{
				{"chid",routechannelID },
				{ "url", channel.URL },
			}));
			if (id == 0)
			{
				insertCommandText = "INSERT INTO relatedchannel(route_channelID,title,url,checked) VALUES(@channelID,@title,@url,@checked)";
				result = DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, insertCommandText, new Dictionary<string, object>
				{
					{ "channelID", routechannelID },
					{ "title", channel.Title },
					{ "url", channel.URL },
					{ "checked", channel.Checked },
				}) > 0;
			}
			return result;
		}
		/// <summary>
		/// Matches on URL alone, so the flag changes for that URL under every route.
		/// </summary>
		static void UpdateRelatedChannel(Channel channel, bool alreadyscan = false)
		{
			string updateCommandText = "UPDATE relatedchannel SET checked =@checked WHERE url=@id";
			DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, updateCommandText, new Dictionary<string, object>
				{
					{"checked",alreadyscan},
					{"id", channel.URL },
				});
		}
		/// <summary>
		/// A new route is inserted and its ID read back by URL. An existing one only has its target
		/// updated when the target differs, keeping the stored title. Returns the stored ID.
		/// </summary>
		static int InsertOrUpdateRouteChannel(RouteChannel channel)
		{
			RouteChannel routeChannel = GetRouteChannel(channel.URL);
			if (routeChannel.ID == 0)
			{
				string insertCommandText = "INSERT INTO routechannel(title,URL,target)VALUES(@title,@url, @target)";
				DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, insertCommandText, new Dictionary<string, object>
				{
					{ "title", channel.Title },
					{ "url",channel.URL  },
					{ "target",channel.Target},
				});
				insertCommandText = "SELECT ID FROM routechannel WHERE URL = @url";
				return Convert.ToInt32(DBManager.ExecuteScalar(Globals.WatchDog.ConnectionString, insertCommandText, new Dictionary<string, object>
				{
					{ "url", channel.URL },
				}));
			}
			else
			{
				if (routeChannel.Target != channel.Target)
				{
					string updateCommandText = "UPDATE routechannel SET target =@target WHERE ID=@id";
					DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, updateCommandText, new Dictionary<string, object>
				{
					{ "target", channel.Target },
					{ "id",routeChannel.ID },
				});
				}
			}
			return routeChannel.ID;
		}
		/// <summary>
		/// A null or empty URL returns a default route (ID 0) without querying; if several rows
		/// share one URL, the last one read wins.
		/// </summary>
		static RouteChannel GetRouteChannel(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return new RouteChannel();
			}
			RouteChannel channel = new RouteChannel();
			string selectCommandText = "SELECT * FROM routechannel WHERE URL = @url";
			using (SQLiteConnection connection = DBManager.GetConnection())
			{
				SQLiteCommand cmd = connection.CreateCommand();
				cmd.CommandText = selectCommandText;
				cmd.Parameters.AddWithValue("@url", url);
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						channel.ID = Convert.ToInt32(reader["ID"]);
						channel.Title = reader["title"].ToString();
						channel.URL = reader["URL"].ToString();
						channel.Target = Convert.ToInt32(reader["target"]);
					}
				}
			}
			return channel;
		}
	}
}
