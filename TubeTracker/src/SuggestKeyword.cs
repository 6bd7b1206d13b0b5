/*
 * A dialog that takes one keyword and, on save, passes its trimmed text to a new shared loading
 * window of the suggested-keyword kind, shown modally over this dialog.
 */
namespace TubeTracker
{
    /// <summary>
    /// Asks for a keyword whose related searches the loading window looks up.
    /// </summary>
    public class SuggestKeyword : DialogForm
    {
        readonly System.Windows.Forms.TextBox txtKeyword;

        public SuggestKeyword()
        {
            SetText("Suggest Keywords", "Related searches are looked up for this keyword.");
            txtKeyword = AddRow("Keyword", new System.Windows.Forms.TextBox { Name = "txtKeyword" });
        }

        protected override bool Save()
        {
            // A keyword of spaces only counts as empty and is refused through Fail with a message.
            if (txtKeyword.Text.Trim().Length == 0)
                return Fail("Please enter a keyword.", Text);
            AppGlobals.LoadingWindow = new LoadingWindow(LoadingWindow.LoadingType.SuggestedKeyword, txtKeyword.Text.Trim());
            AppGlobals.LoadingWindow.lblstatus.Text = "Searching for related keywords, please wait...";
            AppGlobals.LoadingWindow.ShowDialog(this);
            return true;
        }
    }
}
