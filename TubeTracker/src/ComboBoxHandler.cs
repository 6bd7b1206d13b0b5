/*
 * Fills the app's combo boxes from in-memory DataTables that have an integer ID column as the
 * value and a Display column as the text. Region lists come from the AppGlobals region cache,
 * while video and keyword lists come from manager queries. When a query returns an empty list, the
 * combo is unbound and shows one placeholder item; when it returns null, no new rows are bound.
 * Most methods then select a caller-supplied index, clamped to the last item.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TubeTracker
{
    class ComboBoxHandler
    {
        /// <summary>
        /// Builds the region list: an optional "All" row with ID 0, then two fixed rows, then one
        /// row per cached region in dictionary order.
        /// </summary>
        public static void BindRegionCombo(ComboBox cmbRegion, bool allshow)
        {
            cmbRegion.Refresh();
            //ID,Display
            //0	All  
            //86 Youtube WorldWide
            //87 Google WorldWide
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Display", typeof(string));
            if (allshow)
            {
                table.Rows.Add(0, "All");
            }
            table.Rows.Add(86, "Youtube WorldWide");
            table.Rows.Add(87, "Google WorldWide");

            if (AppGlobals.dctregion.Values.Count > 0)
            {
                foreach (var item in AppGlobals.dctregion.Values)
                {
                    
                    table.Rows.Add(item.RegionID, item.DisplayName);

                }

            }

            cmbRegion.DataSource = table;
            cmbRegion.ValueMember = "ID";
            cmbRegion.DisplayMember = "Display";
            // Index 1 selects the first fixed row when the All row is present, and the second
            // fixed row when it is not.
            cmbRegion.SelectedIndex = 1;

        }

        /// <summary>
        /// This method binds combos for existing video
        /// </summary>
        /// <param name="combo"></param>
        /// <param name="index"></param>
        public static void BindAllVideoCombo(ComboBox combo, int index)
        {
            var video = Seldatix.VideoManager.GetAllSelfVideoTAbCollection;

            if (video != null)
            {
                // Unbinding first matters because Items cannot be edited while DataSource is set,
                // so the placeholder branch would fail without this step.
                combo.DataSource = null;
                if (video.Count > 0)
                {

                    var table = new DataTable();
                    table.Columns.Add("ID", typeof(int));
                    table.Columns.Add("Display", typeof(string));


                    foreach (var item in video)
                    {
                        // The value column carries the record ID, while the text shows the title
                        // followed by the VideoID in parentheses.
                        table.Rows.Add(item.ID, item.Title+ " (" + item.VideoID+")");
                    }

                    combo.DataSource = table;
                    combo.ValueMember = "ID";
                    combo.DisplayMember = "Display";
                    

                }
                else
                {
                    combo.Items.Clear();
                    combo.Items.Add("No Video found");
                }
                // Clamping example: with 3 rows and index 5, the last row (index 2) is selected.
                // With only the placeholder there is one item, so any index of 1 or more becomes
                // 0.
                if (combo.Items.Count <= index)
                {
                    index = combo.Items.Count - 1;
                }
                combo.SelectedIndex = index;


            }
        }

        /// <summary>
        /// This method binds combos for giving kryword
        /// </summary>
        /// <param name="combo"></param>
        public static void BindkeywordVideoCombo(ComboBox combo, int parentid, int videoid, Seldatix.VideoManager.Owner type, ComboBox keycombo, int lastindex = 0)
        {
            combo.DataSource = null;
            combo.Refresh();
            var video = new System.Collections.Generic.List<Seldatix.VideoManager.Video>();
            // When a parent ID is given, the videoid filter is dropped by passing 0; otherwise the
            // query filters by videoid.
            if(parentid >0)
            {
                video = Seldatix.VideoManager.GetVideosCollection(type, parentid, 0);
            }
            else
            {
                video = Seldatix.VideoManager.GetVideosCollection(type, parentid, videoid);
            }
            if (video != null)
            {
               
                if (video.Count > 0)
                {

                    var table = new DataTable();
                    table.Columns.Add("ID", typeof(int));
                    table.Columns.Add("Display", typeof(string));
                    // An "All" row with ID 0 is added only when there are at least two videos to
                    // choose between.
                    if (video.Count > 1)
                    {
                        table.Rows.Add(0, "All");
                    }

                    foreach (var item in video)
                    {
                        table.Rows.Add(item.ID, item.Title + " (" + item.VideoID + ")");
                    }

                    combo.DataSource = table;
                    combo.ValueMember = "ID";
                    combo.DisplayMember = "Display";

                }
                else
                {
                    combo.DataSource = null;
                    combo.Items.Clear();
                    combo.Items.Add("No Video found");
                }
                // The first row is always selected, which is "All" when that row exists. keycombo
                // is then set to lastindex, which must already be a valid index there because it
                // is not clamped.
                combo.SelectedIndex = 0;
                keycombo.SelectedIndex = lastindex;

            }
        }


        /// <summary>
        /// This method binds combos for giving kryword
        /// </summary> FOR COMPTITION TAB
        /// <param name="combo"></param>
        /// <param name="index"></param>
        public static void BindCompetitonVideoTabCombo(ComboBox combo, int parentid, int videoid, Seldatix.VideoManager.Owner type, int index)
        {
            combo.DataSource = null;
            combo.Refresh();
            var video = new System.Collections.Generic.List<Seldatix.VideoManager.Video>();
            if (parentid > 0)
            {
                // The query is split the same way as in BindkeywordVideoCombo, but it runs against
                // the tab collection.
                video = Seldatix.VideoManager.GetVideosTabCollection(type, parentid, 0);
            }
            else
            {
                video = Seldatix.VideoManager.GetVideosTabCollection(type, parentid, videoid);
            }
            if (video != null)
            {
                if (video.Count > 0)
                {
                    var table = new DataTable();
                    table.Columns.Add("ID", typeof(int));
                    table.Columns.Add("Display", typeof(string));
                    if (video.Count > 1)
                    {
                        table.Rows.Add(0, "All");
                    }

                    foreach (var item in video)
                    {
                        table.Rows.Add(item.ID, item.Title+ " (" + item.VideoID +")");
                    }

                    combo.DataSource = table;
                    combo.ValueMember = "ID";
                    combo.DisplayMember = "Display";

                }
                else
                {
                    combo.DataSource = null;
                    combo.Items.Clear();
                    combo.Items.Add("No Video found");
                }
                // The index is clamped to the last item exactly as in BindAllVideoCombo.
                if (combo.Items.Count <= index)
                {
                    index = combo.Items.Count - 1;
                }
                combo.SelectedIndex = index;


            }

        }

        /// <summary>
        /// This method binds combos for giving kryword
        /// </summary>
        /// <param name="combo"></param>
        public static void BindkeywordCombo(ComboBox combo, int lastselected=0)
        {
            combo.Refresh();
            // Loads only the Self keywords; each row uses the keyword's ID as its value and its
            // name as its text.
            var keywords = Seldatix.KeywordManager.GetKeywordName(Seldatix.KeywordManager.Owner.Self, 0);

            if (keywords != null)
            {
                if (keywords.Count > 0)
                {

                    var table = new DataTable();
                    table.Columns.Add("ID", typeof(int));
                    table.Columns.Add("Display", typeof(string));

                    foreach (var item in keywords)
                    {
                        table.Rows.Add(item.ID, item.Name);
                    }


                    combo.DataSource = table;
                    combo.ValueMember = "ID";
                    combo.DisplayMember = "Display";

                }
                else
                {
                    combo.DataSource = null;
                    combo.Items.Clear();
                    // An empty keyword list reuses the same placeholder text as the video combos.
                    combo.Items.Add("No Video found");
                }
                if (combo.Items.Count <= lastselected)
                {
                    lastselected = combo.Items.Count - 1;
                }
                combo.SelectedIndex = lastselected;


            }
        }

    }

}
