using System.Linq;
using System.Windows.Forms;
using AngleSharp.Html.Parser;
using Seldatix;

namespace TubeTracker
{
    /// <summary>
    /// Looks a keyword up on Google and finds a video's place in the results. The page is read
    /// over HTTP from the address of Globals.URL_GOOG_CLUE without its clue option.
    /// </summary>
    public class BrowserWindow : Form
    {
        readonly string _keyword;
        readonly string _videoid;

        public BrowserWindow(string keyword, string videoid)
        {
            _keyword = keyword;
            _videoid = videoid;
            Text = "Google: " + keyword;
            ClientSize = new System.Drawing.Size(360, 60);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "Searching Google for \"" + keyword + "\"...", Dock = DockStyle.Fill });
        }

        /// <summary>
        /// The 1-based place of the first result linking to the video, or 0 when it is not listed.
        /// </summary>
        public int GetRating()
        {
            string url = Google.ClueAddress(_keyword).Replace("tbs=clue:1&", "");
            var results = new HtmlParser().ParseDocument(Globals.GetWebPageData(url)).QuerySelectorAll("div.g a")
                .Select(x => x.GetAttribute("href") ?? "").ToList();
            return results.FindIndex(x => x.Contains("v=" + _videoid)) + 1;
        }
    }
}
