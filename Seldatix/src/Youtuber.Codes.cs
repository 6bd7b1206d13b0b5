/*
 * Holds two static lookup tables on the partial Youtuber class: one from numeric category ids to
 * display names, and one from underscore-joined country names to two-letter country codes. Neither
 * table refers to the other. Both are filled once, when the type is initialised.
 */
using System;
using System.Collections.Generic;

using CsvHelper;
using RestSharp;
using CsvHelper.Configuration;
using System.Data.SQLite;
using System.Windows.Forms;

using AngleSharp;
using AngleSharp.Html.Parser;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Seldatix
{
    public static partial class Youtuber
    {
        /// <summary>
        /// Keys are not contiguous: 3–9, 11–14 and 16 are absent, so indexing with such an id
        /// throws KeyNotFoundException, and TryGetValue is needed for ids that may be absent. The
        /// name "Comedy" appears under both 23 and 34, so looking up an id by its name can give
        /// either one.
        /// </summary>
        public static readonly Dictionary<int, string> YT_CATEGORIES = new Dictionary<int, string>
        {
            { 1, "Film & Animation" },
            { 2, "Autos & Vehicles" },
            { 10, "Music" },
            { 15, "Pets & Animals" },
            { 17, "Sports" },

            { 18, "Short Movies" },
            { 19, "Travel & Events" },
            { 20, "Gaming" },
            { 21, "Videoblogging" },
            { 22, "People & Blogs" },
            { 23, "Comedy" },
            { 24, "Entertainment" },
            { 25, "News & Politics" },
            { 26, "Howto & Style" },
            { 27, "Education" },
            { 28, "Science & Technology" },
            { 29, "Nonprofits & Activism" },

            { 30, "Movies" },
            { 31, "Anime/Animation" },
            { 32, "Action/Adventure" },
            { 33, "Classics" }, 
            { 34, "Comedy" },
            { 35, "Documentary" },
            { 36, "Drama" },
            { 37, "Family" },
            { 38, "Foreign" },
            { 39, "Horror" },
            { 40, "Sci-Fi/Fantasy" },
            { 41, "Thriller" },
            { 42, "Shorts" },
            { 43, "Shows" },
            { 44, "Trailers" }
        };

        /// <summary>
        /// Keys use underscores in place of spaces and are matched with the default case-sensitive
        /// comparer, so "Great_Britain" yields "GB" but "Great Britain" or "great_britain" finds
        /// nothing. Values are ISO 3166-1 alpha-2 codes, for example "United_Kingdom" is not a key,
        /// while "Great_Britain" maps to "GB".
        /// </summary>
        public static readonly Dictionary<string, string> YTCountryCode = new Dictionary<string, string>
        {
            { "Argentina", "AR" },
            { "Australia", "AU" },
            { "Belgium", "BE" },
            { "Brazil", "BR" },
            { "Canada", "CA" },
            { "Chile", "CL" },
            { "Colombia", "CO" },
            { "Czech_Republic", "CZ" },
            { "Egypt", "EG" },
            { "France", "FR" },
            { "Germany", "DE" },
            { "Great_Britain", "GB" },
            { "Hong_Kong", "HK" },
            { "Hungary", "HU" },
            { "India", "IN" },
            { "Ireland", "IE" },
            { "Israel", "IL" },
            { "Italy", "IT" },
            { "Japan", "JP" },
            { "Jordan", "JO" },
            { "Malaysia", "MY" },
            { "Mexico", "MX" },
            { "Netherlands", "NL" },
            { "New_Zealand", "NZ" },
            { "Peru", "PE" },
            { "Philippines", "PH" },
            { "Poland", "PL" },
            { "Russia", "RU" },
            { "Saudi_Arabia", "SA" },
            { "Singapore", "SG" },
            { "South_Africa", "ZA" },
            { "South_Korea", "KR" },
            { "Spain", "ES" },
            { "Sweden", "SE" },
            { "Taiwan", "TW" },
            { "United_Arab_Emirates", "AE" },
            { "United_States", "US" }
        };

    }
}
