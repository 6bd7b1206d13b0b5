/*
 * Titles the window with the keyword's name, its video's title and the video id. It then adds one
 * row per rank entry from GetKeywordRank, covering the YouTube and Google ranks, their changes,
 * and the ranks in the account's regions.
 */
using System.Collections.Generic;
using System.Linq;
using Seldatix;

namespace TubeTracker.Forms
{
    /// <summary>
    /// A keyword's video and its rank history, newest day first, with the regions' ranks.
    /// </summary>
    public class ViewKeywordDetails : DetailsWindow
    {
        public ViewKeywordDetails(int keywordid)
            : base("Keyword: " + KeywordManager.GetKeywordNameOnly(keywordid), "Date", "YouTube", "Change", "Google", "Change", "Regions")
        {
            // The keyword's VideoID leads to the video named in the title.
            KeywordManager.Keyword keyword = KeywordManager.GetKeyword(KeywordManager.KeyowrdBY.ID, keywordid);
            VideoManager.Video video = VideoManager.GetVideo(keyword.VideoID);
            Text += " - " + video.Title + " (" + video.VideoID + ")";
            // Holds only the current account's regions, keyed by RegionID.
            Dictionary<int, RegionManager.Region> regions = RegionManager.GetRegionCollectionByAccount(AppGlobals.Account.Id);
            foreach (KeywordManager.KeywordRank rank in KeywordManager.GetKeywordRank(new List<int> { keywordid }, 366))
            {
                // Ranks for regions outside the account are dropped, and each kept one shows as
                // its display name and rank joined by ", ", for example "A 3, B 7". When none are
                // kept, the cell is an empty string.
                string regionRanks = string.Join(", ", rank.RegionRanks.Where(x => regions.ContainsKey(x.RegionID)).Select(x => regions[x.RegionID].DisplayName + " " + x.Rank));
                // Rows keep the order GetKeywordRank returns; no sort is done here.
                grid.Rows.Add(rank.Date.ToString("MMM dd, yy"), rank.YTRank, rank.ChangeYTRank, rank.GORank, rank.ChangeGORank, regionRanks);
            }
        }
    }
}
