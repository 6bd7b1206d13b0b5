/*
 * Holds process-wide state and helpers: shared caches of channels, videos, keywords and regions,
 * static references to the app's windows, and formatting, path and URL utilities. Each cache is a
 * public static dictionary that any code can read directly. The Add*Dict methods write to a cache
 * under a lock that belongs to that dictionary alone, and they replace any entry that has the same
 * key. The path helpers all start from the roaming application-data folder, and CreateAppDataPath
 * makes sure that folder exists so the settings file at GetSettingsFile can be written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;
using System.Dynamic;

namespace TubeTracker
{
    class AppGlobals
    {
        public const string COMPANY_NAME = "Valtevia";
        public const string APP_NAME = "TubeTracker";
        public const string SCREEN_PATH = "\\screens\\";
        public const string FILE_SETTINGS = "settings.xml";
        public const string APP_DATA_STORE_PATH = "\\data\\";
        public const string FILE_TEMPLATE = "vidtrack.db";
        public const string PROJECT_TEMPLATE = "vidtrackproject.db";
        public static Seldatix.AccountManager.Account Account;
        public const string APP_UPDATER = "AppUpdater.exe";

        /// <summary>
        /// The caches are keyed by channel URL, video URL and keyword name, and the two region maps
        /// by the integer RegionID. Writing through the matching Add*Dict method takes that map's
        /// lock, and a repeated key replaces the old entry instead of throwing.
        /// </summary>
        public static Dictionary<string, Seldatix.ChannelManager.Channel> dctChannels = new Dictionary<string, Seldatix.ChannelManager.Channel>();
        public static Dictionary<string, Seldatix.VideoManager.Video> dctVideos = new Dictionary<string, Seldatix.VideoManager.Video>();
        public static Dictionary<string, Seldatix.KeywordManager.Keyword> dctkeywords = new Dictionary<string, Seldatix.KeywordManager.Keyword>();
        public static Dictionary<int, Seldatix.RegionManager.Region> dctregion = new Dictionary<int, Seldatix.RegionManager.Region>();
        public static Dictionary<int, Seldatix.AccountManager.ChangeRegion> dctChangeregion = new Dictionary<int, Seldatix.AccountManager.ChangeRegion>();
       
        /// <summary>
        /// There is one lock per dictionary, so a write to one cache never waits on a write to
        /// another.
        /// </summary>
        private static object objChannelLock = new object();
        private static object objVideoLock = new object();
        private static object objkeywordLock = new object();
        private static object objRegionLock = new object();
        private static object objChangeRegionLock = new object();


        /// <summary>
        /// One shared reference per window type lets forms reach each other through this class, and
        /// each one stays null until something assigns it.
        /// </summary>
        public static SuggestCompetitor SuggestCompetitor;
        public static AddKeyword AddKeyword;
        public static CompetingDetails CompetitorDetails;
        public static LoadingWindow LoadingWindow;
        public static AddVideo AddVideo;
        public static AddRegion AddRegion;
        public static SuggestKeyword SuggestKeyword;
        public static KeywordDetails KeywordDetails;
        public static Start Start;
        public static Main Main;
        public static SuggestVideo SuggestVideo;
        public static VideoDetails VideoDetails;

        public const string YoutubeWorldW = "YouTube WorldWide";
        public const string GoogleWorldW = "Google WorldWide";
      

        /// <summary>
        /// Remove followed by Add works as an upsert. Adding a channel whose URL is already cached
        /// swaps in the new object instead of raising the duplicate-key exception that
        /// Dictionary.Add would throw. The four methods below follow the same pattern.
        /// </summary>
        public static void AddChannelDict(Seldatix.ChannelManager.Channel channel)
        {
            lock (objChannelLock)
            {
                if (dctChannels.ContainsKey(channel.URL))
                {
                    dctChannels.Remove(channel.URL);
                }
                dctChannels.Add(channel.URL, channel);
            }
        }

        public static void AddVideoDict(Seldatix.VideoManager.Video video)
        {
            lock (objVideoLock)
            {
                if (dctVideos.ContainsKey(video.URL))
                {
                    dctVideos.Remove(video.URL);
                }
                dctVideos.Add(video.URL, video);
            }
        }

        public static void AddKeywordDict(Seldatix.KeywordManager.Keyword keyword)
        {
            lock (objkeywordLock)
            {
                if (dctkeywords.ContainsKey(keyword.Name))
                {
                    dctkeywords.Remove(keyword.Name);
                }
                dctkeywords.Add(keyword.Name, keyword);
            }
        }

        public static void AddRegionDict(Seldatix.RegionManager.Region region)
        {
            lock (objRegionLock)
            {
                if (dctregion.ContainsKey(region.RegionID))
                {
                    dctregion.Remove(region.RegionID);
                }
                dctregion.Add(region.RegionID, region);
            }
        }

        public static void AddChangeRegionDict(Seldatix.AccountManager.ChangeRegion region)
        {
            lock (objChangeRegionLock)
            {
                if (dctChangeregion.ContainsKey(region.RegionID))
                {
                    dctChangeregion.Remove(region.RegionID);
                }
                dctChangeregion.Add(region.RegionID, region);
            }
        }

        /// <summary>
        /// Maps a period label to a day count: Week gives 8, 1 Month 31, 3 Month 90, 6 Month 180
        /// and Year 366. Matching is exact and case-sensitive, so any other text, including null,
        /// falls through to 1.
        /// </summary>
        public static int SetToDaysForChannel(string time)
        {
            if (time == "Week")
            {
                return 8;
            }
            else if (time == "1 Month")
            {
                return 31;
            }
            else if (time == "3 Month")
            {
                return 90;

            }
            else if (time == "6 Month")
            {
                return 180;
            }
            else if (time == "Year")
            {
                return 366;
            }
            else
            {
                return 1;
            }
                    
         }
        /// <summary>
        /// Chooses the style for showing a signed change: bold green for positive numbers, bold red
        /// for negative ones, and semibold white for zero. A new Font is created on every call.
        /// </summary>
        public static SetFontStyle GetStyles(long number)
        {
            SetFontStyle SetStyles = new SetFontStyle();
            if (number > 0)
            {
                SetStyles.font = new Font("Segoe UI Bold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                SetStyles.color = Color.FromArgb(27, 166, 23);
            }
            else if (number < 0)
            {
                SetStyles.font = new Font("Segoe UI Bold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                SetStyles.color = Color.FromArgb(242, 56, 71);
            }
            else
            {
                SetStyles.font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                SetStyles.color = Color.White;
            }
            return SetStyles;
        }

        /// <summary>
        /// Shortens a positive count for display. In these custom formats, each comma directly
        /// before the suffix divides by 1,000 and the result is rounded to a whole number, so 950
        /// gives "950", 12,345 gives "12K", 3,400,000 gives "3M" and 7,800,000,000 gives "8B". Zero
        /// and negative numbers come back as plain digits, such as "0" or "-42".
        /// </summary>
        public static string SetToMillion(Int64 number)
        {
            String shortNumString = "";
            if (number > 0)
            {
                if (number < 1000)                    
                    shortNumString = number.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);

                else if (number < 1000000)
                    shortNumString = number.ToString("#,##0,K", System.Globalization.CultureInfo.InvariantCulture);

                else if (number < 1000000000)
                    shortNumString = number.ToString("#,##0,,M", System.Globalization.CultureInfo.InvariantCulture);

                else
                    shortNumString = number.ToString("#,##0,,,B", System.Globalization.CultureInfo.InvariantCulture);
                return shortNumString;
            }
            else
                return (number.ToString());
        }

        public static string GetAppDataPath()
        {
            //user\appdata\roaming\valtevia\tubetracker
            string appdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + COMPANY_NAME + "\\" + APP_NAME;
            return appdatapath;
        }
        /// <summary>
        /// Returns the folder of the running executable, which is separate from the per-user data
        /// folder above.
        /// </summary>
        public static string GetAppDir()
        {
            string appdatapath = Path.GetDirectoryName(Application.ExecutablePath);
            return appdatapath;
        }

        /// <summary>
        /// Creates the company folder and then the app folder when they are missing. Calling it
        /// again does nothing once both exist.
        /// </summary>
        public static void CreateAppDataPath()
        {
            //user\appdata\roaming
            string appdatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            if (!Directory.Exists(appdatapath + "\\" + COMPANY_NAME))
            {
                Directory.CreateDirectory(appdatapath + "\\" + COMPANY_NAME);
            }
            if (!Directory.Exists(appdatapath + "\\" + COMPANY_NAME + "\\" + APP_NAME))
            {
                Directory.CreateDirectory(appdatapath + "\\" + COMPANY_NAME + "\\" + APP_NAME);
            }
            
        }

        /// <summary>
        /// Returns the full path of the settings XML that MRU reads and writes; the file itself is
        /// not checked or created here.
        /// </summary>
        public static string GetSettingsFile()
        {
            return GetAppDataPath() + "\\" + FILE_SETTINGS;
        }

        /// <summary>
        /// Returns true when the lower-cased text contains /channel/, /c/ or /user/ anywhere, as a
        /// plain substring test.
        /// </summary>
        public static bool ValidChannel(string channel)
        {
            if (channel.ToLower().Contains("/channel/") || channel.ToLower().Contains("/c/") || channel.ToLower().Contains("/user/"))
            {
                return true;
            }
            return false;
        }

        public static string GetChannelString(string channelpath)
        {
            if (channelpath.Contains("?v"))
            {
                return string.Empty;
            }
            if (channelpath.Contains("/channel/"))
            {
                var items = new List<string>(channelpath.Split('/')).Where(x => x.StartsWith("UC"));
                if (items.Count() > 0)
                {
                    return items.FirstOrDefault();
                }                
                return string.Empty;

            }
            else
            {
                var ignore = new List<string>() { "about", "discussion", "channels", "playlists", "videos" };
                var urlparts = channelpath.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                // Except removes the tab words and also collapses repeated segments to their first
                // occurrence, so the result is the last distinct segment.
                urlparts = urlparts.Except(urlparts.Intersect(ignore)).ToList();
                if (urlparts.Count > 0)
                {
                    return urlparts.LastOrDefault();
                }
                // This is reached only when every segment was empty or a tab word, as with
                // "/videos/"; the input is then returned unchanged.
                return channelpath;
            }
        }
        public class Item
        {
            public string Name { get; set; }
            public int Value { get; set; }
            public Item()
            {

            }
        }

        /// <summary>
        /// Holds the result of GetStyles, carrying the text color and the font together.
        /// </summary>
        public class SetFontStyle
        {
            public Color color;
            public Font font;

            public SetFontStyle()
            {

            }
        }

    }
}
