/*
 * Lists every region from RegionManager in a checked list, pre-checking those found in current. On
 * OK, Save deletes all of the account's regions and inserts one row for each checked entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Seldatix;

namespace TubeTracker
{
    /// <summary>
    /// The regions the account tracks: checked ones are kept or added, unchecked ones removed.
    /// </summary>
    public class AddRegion : DialogForm
    {
        readonly int _accountid;
        readonly CheckedListBox lstRegions;
        /// <summary>
        /// Item i of the list is region _regions[i]; Save relies on this shared order to map
        /// checked indices back to regions.
        /// </summary>
        readonly List<RegionManager.Region> _regions = RegionManager.GetRegionCollection();

        public AddRegion(int accountid, List<RegionManager.Region> current)
        {
            _accountid = accountid;
            SetText("Regions", "Pick the regions whose YouTube ranking you track.");
            ClientSize = new System.Drawing.Size(420, 420);
            lstRegions = AddRow("Regions", new CheckedListBox { Name = "lstRegions", Height = 300, CheckOnClick = true });
            foreach (RegionManager.Region region in _regions)
            {
                // Regions are matched by RegionID; an empty current list leaves every item
                // unchecked.
                lstRegions.Items.Add(region.DisplayName, current.Any(x => x.RegionID == region.RegionID));
            }
        }

        protected override bool Save()
        {
            // Delete-then-insert replaces the whole set, so checking nothing leaves the account
            // with no regions.
            AccountManager.DeleteAccountRegions(_accountid);
            foreach (int index in lstRegions.CheckedIndices)
            {
                AccountManager.InsertAccountRegion(_accountid, _regions[index].RegionID);
            }
            return true;
        }
    }
}
