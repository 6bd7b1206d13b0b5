using System;
using System.IO;
using System.Windows.Forms;
using Seldatix;

namespace TubeTracker
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Prepare();
            AppGlobals.Start = new Start();
            Application.Run(AppGlobals.Start);
        }

        /// <summary>
        /// Makes the app data folder, copies the settings and the project list there when they are
        /// absent, and points Globals at that project list.
        /// </summary>
        internal static void Prepare()
        {
            AppGlobals.CreateAppDataPath();
            foreach (string file in new[] { AppGlobals.FILE_SETTINGS, AppGlobals.PROJECT_TEMPLATE })
            {
                string target = AppGlobals.GetAppDataPath() + "\\" + file;
                if (!File.Exists(target))
                {
                    File.Copy(AppGlobals.GetAppDir() + AppGlobals.APP_DATA_STORE_PATH + file, target);
                }
            }
            Globals.ProjectConnectionString = AppGlobals.GetAppDataPath() + "\\" + AppGlobals.PROJECT_TEMPLATE;
        }
    }
}
