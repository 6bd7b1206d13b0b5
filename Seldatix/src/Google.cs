namespace Seldatix
{
    using System.Collections.Generic;
    using System.Linq;
    using AngleSharp.Dom;
    using AngleSharp.Html.Parser;

    /// <summary>
    /// Keyword ideas from the Google result page at URL_GOOG_CLUE.
    /// </summary>
    public class Google
    {
        public class GoogleKeyword
        {
            public string Keyword;
        }

        /// <summary>
        /// URL_GOOG_CLUE for the keyword, in the language and region of Globals.
        /// </summary>
        public static string ClueAddress(string keyword)
        {
            return Globals.URL_GOOG_CLUE.Replace("[lang]", Globals.GoogLang ?? Globals.DEF_LANG)
                .Replace("[loc]", Globals.GoogRegion ?? Globals.DEF_LOC).Replace("[keyword]", keyword.URLEncode());
        }

        /// <summary>
        /// The related searches listed on the result page for the keyword, each once and in page
        /// order. A page that cannot be read gives an empty list.
        /// </summary>
        public static List<GoogleKeyword> GetClueWords(string keyword)
        {
            var page = new HtmlParser().ParseDocument(Globals.GetWebPageData(ClueAddress(keyword)));
            return page.QuerySelectorAll("#brs a").Select(x => x.TextContent.Trim()).Where(x => x.Length > 0).Distinct()
                .Select(x => new GoogleKeyword { Keyword = x }).ToList();
        }
    }
}
