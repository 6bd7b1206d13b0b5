/*
 * Static data access for the projects table in the database named by
 * Globals.ProjectConnectionString. Reads open a connection through DBManager.GetConnection, run a
 * SELECT and map each row with getproject into a Project struct. Writes and the count go through
 * DBManager.ExecuteNonQuery and ExecuteScalar with named parameters. A lookup that matches no row
 * returns a default Project, so Id 0 signals not found.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Seldatix
{
	public class ProjectManager
	{
		/// <summary>
		/// Returns every project ordered by id descending; an empty table yields an empty list, not
		/// null.
		/// </summary>
		public static List<Project> GetProjectCollection()
		{
			string selectCommandText = "SELECT * FROM projects ORDER BY id DESC";
			List<Project> projectlist = new List<Project>();
			using (SQLiteConnection connection = DBManager.GetConnection(Globals.ProjectConnectionString))
			{
				SQLiteCommand cmd = connection.CreateCommand();
				cmd.CommandText = selectCommandText;
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						projectlist.Add(getproject(reader));
					}
				}
			}
			return projectlist;
		}
		/// <summary>
		/// Removes all rows with that name, so duplicates go together; the affected count is
		/// discarded.
		/// </summary>
		public static void DeleteProject(string projectname)
		{
			string deleteCommandText = "DELETE FROM projects where projectname=@name";
			DBManager.ExecuteNonQuery(Globals.ProjectConnectionString, deleteCommandText, new Dictionary<string, object>
			{
				{ "name", projectname },
			});
		}
		/// <summary>
		/// Maps the current row by column name; a NULL column leaves its field at the default (Id
		/// 0, null strings, DateTime.MinValue), and createdate is converted with
		/// Convert.ToDateTime.
		/// </summary>
		private static Project getproject(SQLiteDataReader reader)
		{
			Project project = new Project();
			if (reader["id"] != DBNull.Value)
			{
				project.Id = Convert.ToInt32(reader["id"]);
			}
			if (reader["projectname"] != DBNull.Value)
			{
				project.ProjectName = reader["projectname"].ToString();
			}
			if (reader["path"] != DBNull.Value)
			{
				project.Path = reader["path"].ToString();
			}
			if (reader["createdate"] != DBNull.Value)
			{
				project.CreateDate = Convert.ToDateTime(reader["createdate"]);
			}
			return project;
		}
		/// <summary>
		/// With no rows the fresh Project is returned unchanged, with Id 0.
		/// </summary>
		public static Project GetProject()
		{
			string selectCommandText = "SELECT * FROM projects ORDER BY id DESC";
			Project project = new Project();
			using (SQLiteConnection connection = DBManager.GetConnection(Globals.ProjectConnectionString))
			{
				SQLiteCommand cmd = connection.CreateCommand();
				cmd.CommandText = selectCommandText;
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						project = getproject(reader);
					}
				}
			}
			return project;
		}
		/// <summary>
		/// Each row read overwrites project, so if several rows share the name the last one read
		/// wins; with none, Id stays 0.
		/// </summary>
		public static Project GetProject(string projectname)
		{
			string selectCommandText = "SELECT * FROM projects WHERE projectname = @name";
			Project project = new Project();
			using (SQLiteConnection connection = DBManager.GetConnection(Globals.ProjectConnectionString))
			{
				SQLiteCommand cmd = connection.CreateCommand();
				cmd.CommandText = selectCommandText;
				cmd.Parameters.AddWithValue("name", projectname);
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						project = getproject(reader);
					}
				}
			}
			return project;
		}
		public static Project GetProject(int id)
		{
			string selectCommandText = "SELECT * FROM projects WHERE id = @id";
			Project project = new Project();
			using (SQLiteConnection connection = DBManager.GetConnection(Globals.ProjectConnectionString))
			{
				SQLiteCommand cmd = connection.CreateCommand();
				cmd.CommandText = selectCommandText;
				cmd.Parameters.AddWithValue("id", id);
				using (SQLiteDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						project = getproject(reader);
					}
				}
			}
			return project;
		}
		/// <summary>
		/// Returns the number of rows with that name rather than a bool: 0 means absent, and a
		/// value above 1 shows duplicates.
		/// </summary>
		public static int IsProjectExist(string projectname)
		{
			string selectCommandText = "SELECT COUNT(projectname) FROM projects WHERE projectname=@projectname";
			return Convert.ToInt32(DBManager.ExecuteScalar(Globals.ProjectConnectionString, selectCommandText, new Dictionary<string, object>
			{
				{ "projectname", projectname },
			}));
		}
		/// <summary>
		/// createdate comes from SQLite's datetime('now','localtime'), so any CreateDate and Id on
		/// the argument are not sent. Returns true when at least one row is reported affected.
		/// </summary>
		public static bool InsertProject(Project project)
		{
			string insertCommandText = "Insert into projects (projectname, path, createdate) values(@projectname,@path, datetime('now', 'localtime'))";
			return DBManager.ExecuteNonQuery(Globals.ProjectConnectionString, insertCommandText, new Dictionary<string, object>
			{
				{ "projectname", project.ProjectName },
				{"path",project.Path}
			})>0;
		}
		
		/// <summary>
		/// Matches on Id, so the project should come from a read; an Id with no row updates nothing
		/// and returns false. CreateDate is left as stored.
		/// </summary>
		public static bool UpdateProject(Project project)
		{
			string updateCommandText = "UPDATE projects  SET projectname = @name, path = @path WHERE id = @ID";
			return DBManager.ExecuteNonQuery(Globals.ProjectConnectionString, updateCommandText, new Dictionary<string, object>
				{
					{ "name",project.ProjectName  },
					{ "path",project.Path },
					{ "ID",project.Id },
				}) > 0;
		}
		
		/// <summary>
		/// A value type: the getters hand back copies, so edits must be written back with
		/// UpdateProject.
		/// </summary>
		public struct Project
		{
			public int Id;
			public string ProjectName;
			public string Path;
			public DateTime CreateDate;
		}
	}
}
