using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Seldatix.Tests
{
    /// <summary>
    /// Gives each test its own copies of the template project database and of the project list,
    /// the way the program opens them; the API calls go to the stand-in server of stubs/.
    /// </summary>
    public abstract class ProjectTest : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "seldatix-" + Guid.NewGuid().ToString("N"));

        protected ProjectTest()
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(data, "vidtrack.db"), FilePath("test.tampdb"));
            File.Copy(Path.Combine(data, "vidtrackproject.db"), FilePath("projects.db"));
            Globals.WatchDog = new WatchDog(FilePath("test.tampdb"));
            Globals.ProjectConnectionString = FilePath("projects.db");
        }

        protected string FilePath(string name)
        {
            return Path.Combine(Folder, name);
        }

        /// <summary>
        /// Runs SQL on the project file, for rows of earlier days that the managers only write for today.
        /// </summary>
        protected static void Sql(string query, Dictionary<string, object> param = null)
        {
            DBManager.ExecuteNonQuery(Globals.WatchDog.ConnectionString, query, param);
        }

        protected static string Day(int daysAgo)
        {
            return DateTime.Now.Date.AddDays(-daysAgo).ToString("yyyy-MM-dd");
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(Folder, true);
        }
    }
}
