/*
 * Holds application-wide settings: API and page addresses read from environment variables when the
 * type is first used, plus mutable static state for language, proxies, the project database path
 * and the WatchDog instance. The rest are static helpers that pull ids out of YouTube URLs,
 * compute changes across number series, write CSV files and fetch web pages, each taking its input
 * as arguments and touching shared state only where noted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;
using RestSharp;
using System.Web;

namespace Seldatix
{
	public class Globals
	{
		// Each address and the key can be replaced by an environment variable of the same name.
		public static readonly string APIKEY_YOUTUBE = Setting("APIKEY_YOUTUBE", "YOUR_YOUTUBE_API_KEY");

		public static readonly string YT_BASE_URL = Setting("YT_BASE_URL", "https://www.googleapis.com/youtube/v3/");
		public static readonly string YT_PAGE_URL = Setting("YT_PAGE_URL", "https://www.youtube.com/");
		public const string USER_AGENT_MOZ = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:16.0) Gecko/20100101 Firefox/16.0";

		public static string GoogLang;
		public static string GoogRegion;
		public static readonly string DEF_LANG = "en";
		public static readonly string DEF_LOC = "us";

		public static readonly string URL_GOOG_CLUE = Setting("URL_GOOG_CLUE",
			"http://www.google.com/search?hl=[lang]&gl=[loc]&tbs=clue:1&q=[keyword]");

		public static bool UseProxies = false;
		public static string ProxyList = "";

		private static string _Pconnstring;

		public static string ProjectConnectionString
		{
			get { return "Data Source = " + _Pconnstring + ";PRAGMA journal_mode=WAL; Version = 3;"; }
			set { _Pconnstring = value; }
		}
		public static WatchDog WatchDog;

		static string Setting(string name, string defaultValue)
		{
			// A variable that is not set yields null, so ?? falls back to the default.
			return Environment.GetEnvironmentVariable(name) ?? defaultValue;
		}

		/// <summary>
		/// Walks consecutive pairs and stops at the first zero volume. Each rise is divided by the
		/// whole days between the two dates and truncated, and a later rise overwrites an earlier
		/// one, so the result is the per-day rise of the last rising pair. For example, volumes
		/// 100, 160, 150 on days 1, 4 and 5 give 60/3 = 20; the later fall is skipped, so 20 is
		/// returned. Lists of different lengths return 0.
		/// </summary>
		public static double CalculateDiffAverage(List<DateTime> dates, List<long> volumes)
		{
			if (dates.Count != volumes.Count)
				return 0;

			long avgDiff = 0;
			for (var i = 0; i < volumes.Count; i++)
			{
				if (i != volumes.Count - 1)
				{
					long volume = volumes[i];
					long nextVolume = volumes[i + 1];
					DateTime date1 = dates[i].Date;
					DateTime date2 = dates[i + 1].Date;

					if (volume == 0)
						break;
					long gain = nextVolume - volume;

					if (gain > 0)
					{
						double totalDays = date2.Subtract(date1).TotalDays;
						// Readings taken on the same calendar day give 0 days, so their rise is
						// ignored rather than divided by zero.
						if (gain != 0 && totalDays != 0)
						{
							gain = (long)(gain/totalDays);
							avgDiff = gain;
						}

					}
				}
			}
			if (avgDiff == 0)
			{
			    return 0;
			}
		    return avgDiff;
		}

		public static string MakeFileName(string fileName)
		{
			foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
			{
				fileName = fileName.Replace(invalidFileNameChar, '_');
			}
			return fileName;
		}
		/// <summary>
		/// https://www.youtube.com/watch?v=4V6FCaQLQVI&feature=iv&src_vid=Q0RpofPbx8s&annotation_id=annotation_3326967997
		/// https://youtu.be/Wqjg5lPaKTY
		/// </summary>
		/// <param name="fullpath"></param>
		/// <returns></returns>
		public static string GetVideoIdFromURL(string fullpath)
		{
			var retString = "";
			if (fullpath.Contains("?v="))
			{
				if (fullpath.Length > 44)
				{
					var list = new List<string>()
					{
						"about",
						"discussion",
						"channels",
						"playlists",
						"videos"
					};
					var strArray = fullpath.Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries).ToList();
					var final = strArray.Except(strArray.Intersect(list)).ToList();
					var arr = final[0].Split(new string[] { "v=" }, StringSplitOptions.RemoveEmptyEntries);
					if (arr.Length > 1)
						return arr[1];
					return "";
				}
				else
				{
					var arr = fullpath.Split(new string[] { "v=" }, StringSplitOptions.RemoveEmptyEntries);
					if(arr.Length>1)
						return arr[1];
					return "";
				}
			}
			else if (fullpath.Contains(".be/"))
			{
				retString = fullpath.Substring(fullpath.IndexOf(".be") + 4);
			}
			return retString;
		}
		/// <summary>
		/// Extracts the youtube ChannelId from 
		/// </summary>
		/// <param name="channelpath">User url or ChannelId url</param>
		/// <returns></returns>
		public static string GetChannelString(string channelpath)
		{
			// Check if its a video, so then return empty
			if (channelpath.Contains("?v"))
			{
				return string.Empty;
			}
			if (channelpath.Contains("/channel/"))
			{
				// It is a valid ChannelId
				IEnumerable<string> pStrings = new List<string>(channelpath.Split('/')).Where(x => x.StartsWith("UC"));
				if (pStrings.Count() > 0)
				{
					return pStrings.FirstOrDefault();
				}
				return string.Empty;
			}
			var userArray = new string[]
			{
				"about",
				"discussion",
				"channels",
				"playlists",
				"videos"
			};

			// Segments that equal a section name are removed and the last remaining segment is
			// returned, so ".../user/name/videos" yields "name".
			List<string> newU =
				channelpath.Split(new string[] {"/"}, StringSplitOptions.RemoveEmptyEntries).ToList();

			// Remove all of the matching items
			newU = newU.Except(newU.Intersect(userArray))
				.ToList();

			if (newU.Count > 0)
			{
				return newU.LastOrDefault();
			}

			return channelpath;
		}

		/// <summary>
		/// Writes a CSV file: the header, then one record per row.
		/// </summary>
		internal static void WriteCsv(string filepath, string[] header, IEnumerable<object[]> rows)
		{
			// FileMode.Create overwrites an existing file; the header is placed before the rows so
			// both go through the same loop.
			using (var writer = new StreamWriter(new FileStream(filepath, FileMode.Create, FileAccess.Write)))
			using (var csv = new CsvHelper.CsvWriter(writer))
			{
				foreach (object[] record in new[] { header }.Concat(rows))
				{
					foreach (object field in record)
					{
						csv.WriteField(field);
					}
					csv.NextRecord();
				}
			}
		}

		/// <summary>
		/// Percent change, so 50 to 75 gives 50; a zero on either side returns 0, which also avoids
		/// dividing by a zero previous value.
		/// </summary>
		public static double CalculateChange(double previous, double current)
		{
			if (previous == 0 || current == 0)
				return 0;
			return ((current - previous)/previous)*100;
		}
		/// <summary>
		/// Uses the http request method to load a web page
		/// </summary>
		/// <param name="strURL"></param>
		/// <Param name="useragent"></Param>
		/// <Param name="proxy"></Param>
		public static string GetWebPageData(string strURL, string useragent = USER_AGENT_MOZ, string proxy = "")
		{
			string strWebData;
			var myReq = (HttpWebRequest) WebRequest.Create(strURL);
			myReq.Method = "GET";
			myReq.UserAgent = useragent;
			// The proxy is applied only when the global UseProxies flag is set and a proxy address
			// was passed.
			if (UseProxies && !string.IsNullOrEmpty(proxy))
				myReq.Proxy = new WebProxy(proxy);
			// Any failure, such as an HTTP error status or an unreachable host, is swallowed and
			// returns an empty string, which callers cannot tell apart from an empty page.
			try
			{
				using (var sr = new StreamReader(((HttpWebResponse) myReq.GetResponse()).GetResponseStream()))
				{
					strWebData = sr.ReadToEnd().Trim();
					sr.Close();
				}
			}
			catch (Exception)
			{
				strWebData = string.Empty;
			}
			return strWebData;
		}
	}
}
