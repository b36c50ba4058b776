/*
 * Runs IbnServer.exe under mono as a child process against the local MariaDB, with the
 * repository's stubs folder first on PATH, and checks its exit code, printed output and the rows
 * it leaves behind. The install tests drop their own database first, so each run starts from
 * nothing. The registry test calls Settings.Init in process instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using IbnServer;
using Mediachase.Database;
using Microsoft.Win32;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// The setup command line, run as a program on this machine's MariaDB, with the stand-in
	/// notepad on PATH for LogFile.Show.
	/// </summary>
	public class IbnServerTests
	{
		/// <summary>
		/// The repository root, four levels above the test binaries.
		/// </summary>
		static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
		/// <summary>
		/// No catalog here, so it can drop databases before a test.
		/// </summary>
		static readonly DBHelper Server = new DBHelper("server=127.0.0.1;uid=ibn;pwd=ibn");

		/// <summary>
		/// Linux keeps the low byte of an exit code: 10001 leaves as 17.
		/// </summary>
		static int ExitCode(int error)
		{
			// For example, 10015 & 0xFF is 31.
			return error & 0xFF;
		}

		/// <summary>
		/// Standard output is read to its end before WaitForExit, so a full pipe cannot hold the
		/// child process back.
		/// </summary>
		static int Run(out string output, params string[] args)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IbnServer.exe") + "\" " + String.Join(" ", args));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			// The stubs folder goes first, so a program there is found before any other of the
			// same name.
			info.EnvironmentVariables["PATH"] = Path.Combine(Root, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH");
			using (Process process = Process.Start(info))
			{
				output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		static string[] Switches(string database, params string[] more)
		{
			// Server, user, password, database and the folder holding the schema script, which
			// every action here takes.
			string[] common = { "/s:127.0.0.1", "/u:ibn", "/p:ibn", "/db:" + database, "/id:" + Path.Combine(Root, "stubs/schema") };
			string[] all = new string[common.Length + more.Length];
			common.CopyTo(all, 0);
			more.CopyTo(all, common.Length);
			return all;
		}

		static string Install(string database, string domain, out int exitCode)
		{
			string output;
			exitCode = Run(out output, Switches(database, "/act:install", "/cn:Beta", "/dom:" + domain, "/lng:en"));
			return output;
		}

		[Fact]
		public void NoOrBadSwitchesGiveInvalidArgsAndTheUsage()
		{
			string output;
			// With no switches at all, the usage is printed.
			Assert.Equal(ExitCode(10001), Run(out output));
			Assert.Contains("Usage:", output);
			// Three incomplete switch sets, each expected to give the same code.
			Assert.Equal(ExitCode(10001), Run(out output, "/act:install", "/s:127.0.0.1"));
			Assert.Equal(ExitCode(10001), Run(out output, "/act:remove", "/id:x", "/nu:abc"));
			Assert.Equal(ExitCode(10001), Run(out output, "/act:move", "/from:a", "/to:b"));
		}

		[Fact]
		public void RegistryValuesAreReadFirstAndSwitchesOverrideThem()
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistrySettings.KeyName))
			{
				key.SetValue("IM_SERVER_64", "True");
				key.SetValue("ApplicationPoolIM", "PoolA");
				key.SetValue("ApplicationPoolPortal", "PortalA");
			}
			try
			{
				// /api replaces the registry's ApplicationPoolIM, while ApplicationPoolPortal
				// keeps its registry value.
				Assert.True(Settings.Init(new string[] { "/act:rename", "/from:a", "/to:b", "/api:PoolB" }));
				Assert.True(Settings.ImServer64);
				Assert.Equal("PoolB", Settings.ApplicationPoolIM);
				Assert.Equal("PortalA", Settings.ApplicationPoolPortal);
			}
			finally
			{
				// Deleted in finally, so no later test sees these values.
				Registry.LocalMachine.DeleteSubKeyTree(RegistrySettings.KeyName);
			}
		}

		[Fact]
		public void InstallCreatesTheDatabaseAndTheCompanyAndASecondInstallGivesCompanyExists()
		{
			// Dropped first, so the install always runs on an empty server.
			Server.RunText("DROP DATABASE IF EXISTS setupinstall");
			int exitCode;
			Install("setupinstall", "beta.local", out exitCode);
			Assert.Equal(0, exitCode);
			DBHelper db = new DBHelper("server=127.0.0.1;Initial Catalog=setupinstall;uid=ibn;pwd=ibn");
			// A new install holds no users and exactly one matching company row.
			Assert.Equal(0, db.RunTextInteger("SELECT COUNT(*) FROM [USERS]"));
			Assert.Equal(1, db.RunTextInteger("SELECT COUNT(*) FROM [COMPANIES] WHERE [company_name] = 'Beta' AND [domain] = 'beta.local' AND [db_name] = 'setupinstall' AND [language] = 'en'"));

			// The failure is logged, and the log is shown.
			string output = Install("setupinstall", "beta.local", out exitCode);
			// The same domain again gives 10015, seen as 31.
			Assert.Equal(ExitCode(10015), exitCode);
			Assert.Contains("error 10015 (CompanyExists)", output);
			// Still one row: the failed install added nothing.
			Assert.Equal(1, db.RunTextInteger("SELECT COUNT(*) FROM [COMPANIES]"));
		}

		[Fact]
		public void RenameChangesTheDomainAndRemoveDeletesTheCompany()
		{
			Server.RunText("DROP DATABASE IF EXISTS setuprename");
			int exitCode;
			Install("setuprename", "old.local", out exitCode);
			DBHelper db = new DBHelper("server=127.0.0.1;Initial Catalog=setuprename;uid=ibn;pwd=ibn");
			string output;

			Assert.Equal(0, Run(out output, Switches("setuprename", "/act:rename", "/from:old.local", "/to:new.local")));
			// Found by the new domain, so a row here proves the rename.
			int id = db.RunTextInteger("SELECT [company_id] FROM [COMPANIES] WHERE [domain] = 'new.local'");
			Assert.True(id > 0);

			// Remove takes the numeric company id read above.
			Assert.Equal(0, Run(out output, Switches("setuprename", "/act:remove", "/nu:" + id)));
			Assert.Equal(0, db.RunTextInteger("SELECT COUNT(*) FROM [COMPANIES]"));
		}
	}
}
