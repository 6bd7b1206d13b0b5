/*
 * Lists the suggested keyword texts in a checked list. Save inserts each checked one as your own
 * keyword and then rebinds the main window's data.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Seldatix;

namespace TubeTracker
{
    /// <summary>
    /// The suggested keywords; the checked ones are saved as your keywords.
    /// </summary>
    public class KeywordDetails : DialogForm
    {
        readonly CheckedListBox lstKeywords;

        public KeywordDetails(List<Google.GoogleKeyword> keywords)
        {
            SetText("Suggested Keywords", "Check the keywords to add to the project.");
            ClientSize = new System.Drawing.Size(460, 400);
            btnOK.Text = "Save";
            lstKeywords = AddRow("Keywords", new CheckedListBox { Name = "lstKeywords", Height = 280, CheckOnClick = true });
            // Only the keyword text is listed, so the items are plain strings.
            keywords.ForEach(x => lstKeywords.Items.Add(x.Keyword));
        }

        protected override bool Save()
        {
            // Iterating as string works because every item was added as a string.
            foreach (string keyword in lstKeywords.CheckedItems)
            {
                KeywordManager.InsertKeyword(new KeywordManager.Keyword { Name = keyword, Owner = KeywordManager.Owner.Self });
            }
            // The main window is rebound even when nothing was checked.
            AppGlobals.Main.RefreshData();
            return true;
        }
    }
}
