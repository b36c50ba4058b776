using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Mediachase.Database;

namespace IbnServer
{
	/// <summary>
	/// The actions, on the database /db of the server /s. Each step that fails is thrown as a
	/// SetupException with its Error code.
	/// </summary>
	internal class Setup
	{
		private Setup()
		{
		}

		/// <summary>
		/// A company of that domain already in the database gives CompanyExists. Otherwise a missing
		/// database is created and filled by the scripts of /id, then the company row is added.
		/// </summary>
		internal static void Install()
		{
			DBHelper server = new DBHelper(GetConnectionString(null));
			DBHelper db = new DBHelper(GetConnectionString(Settings.SqlDatabase));

			bool exists = Step(Error.CreatePortalDB, "Looking for database " + Settings.SqlDatabase, () => server.RunTextInteger(
				"SELECT COUNT(*) FROM INFORMATION_SCHEMA.SCHEMATA WHERE SCHEMA_NAME = @db",
				DBHelper.MP("@db", SqlDbType.NVarChar, Settings.SqlDatabase))) > 0;
			if (exists)
			{
				if (Step(Error.CompanyError, "Looking for company " + Settings.Domain, () => db.RunTextInteger(
					"SELECT COUNT(*) FROM [COMPANIES] WHERE [domain] = @domain",
					DBHelper.MP("@domain", SqlDbType.NVarChar, Settings.Domain))) > 0)
				{
					throw new SetupException(Error.CompanyExists, "A company with domain " + Settings.Domain + " already exists.", null);
				}
			}
			else
			{
				Step(Error.CreatePortalDB, "Creating database " + Settings.SqlDatabase, () => server.RunText("CREATE DATABASE [" + Settings.SqlDatabase + "]"));
				Step(Error.FillTables, "Running the scripts of " + Settings.InstallDir, () => FillTables(db));
			}

			Step(Error.AddCompanyRecord, "Adding company " + Settings.CompanyName, () => db.RunText(
				"INSERT INTO [COMPANIES] ([company_name], [domain], [db_name], [language]) VALUES (@name, @domain, @db, @language)",
				DBHelper.MP("@name", SqlDbType.NVarChar, Settings.CompanyName),
				DBHelper.MP("@domain", SqlDbType.NVarChar, Settings.Domain),
				DBHelper.MP("@db", SqlDbType.NVarChar, Settings.SqlDatabase),
				DBHelper.MP("@language", SqlDbType.NVarChar, Settings.Language)));
		}

		/// <summary>
		/// Deletes the company row whose id is /nu.
		/// </summary>
		internal static void Remove()
		{
			DBHelper db = new DBHelper(GetConnectionString(Settings.SqlDatabase));
			Step(Error.CompanyError, "Removing company " + Settings.SiteId, () => db.RunText(
				"DELETE FROM [COMPANIES] WHERE [company_id] = @id",
				DBHelper.MP("@id", SqlDbType.BigInt, Settings.SiteId)));
		}

		/// <summary>
		/// Changes the company domain /from to /to.
		/// </summary>
		internal static void Rename()
		{
			DBHelper db = new DBHelper(GetConnectionString(Settings.SqlDatabase));
			Step(Error.CompanyError, "Renaming " + Settings.RenameFrom + " to " + Settings.RenameTo, () => db.RunText(
				"UPDATE [COMPANIES] SET [domain] = @to WHERE [domain] = @from",
				DBHelper.MP("@to", SqlDbType.NVarChar, Settings.RenameTo),
				DBHelper.MP("@from", SqlDbType.NVarChar, Settings.RenameFrom)));
		}

		/// <summary>
		/// Runs each *.sql file of /id in name order, batch by batch; batches are separated by GO
		/// lines.
		/// </summary>
		private static int FillTables(DBHelper db)
		{
			string[] files = Directory.GetFiles(Settings.InstallDir, "*.sql");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				LogFile.WriteMessage(file);
				foreach (string batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
				{
					if (batch.Trim().Length > 0)
						db.RunText(batch);
				}
			}
			return files.Length;
		}

		private static int Step(Error error, string message, Func<int> action)
		{
			LogFile.WriteMessage(message);
			try
			{
				return action();
			}
			catch (Exception ex)
			{
				throw new SetupException(error, message + " failed.", ex);
			}
		}

		/// <summary>
		/// A SQL Server style connection string; with no database it reaches the server alone.
		/// </summary>
		private static string GetConnectionString(string database)
		{
			return "server=" + Settings.SqlServer + (database == null ? "" : ";Initial Catalog=" + database) + ";uid=" + Settings.SqlUser + ";pwd=" + Settings.SqlPassword;
		}
	}
}
