/*
 * Turns an installer's command-line switches into process-wide static settings, then checks that
 * the requested action has the values it needs. Init first seeds the IM flag and the two
 * application pool names from the registry, so matching switches override those stored values.
 * Every property reads shared static fields, so Init must run before anything reads them. The
 * enums below give explicit numbers to configuration targets, installation steps and result codes.
 */
using System;
using Mediachase.Ibn;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Globalization;

namespace IbnServer
{
	public class Settings
	{
		/// <summary>
		/// Only Init assigns these fields, and it does so from switches or defaults, so each
		/// process holds one configuration.
		/// </summary>
		private static string m_Action;
		private static string m_InstallDir;
		private static string m_InstallDirWeb;
		private static string m_SqlServer;
		private static string m_SqlUser;
		private static string m_SqlPassword;
		private static string m_SqlDatabase;
		private static string m_WebServerName;
		private static string m_LogFile;
		private static string m_SmtpServer;
		private static string m_TempDir;
		private static string m_SqlIbnPassword;
		private static string m_CompanyName;
		private static string m_Description;
		private static string m_Domain;
		private static string m_DomainOld;
		private static string m_Language;
		private static bool m_UpdateRegistry;
		private static string m_Edition;

		private static string m_From;
		private static string m_To;
		private static long _siteId;


		private static bool _imServer64 = false;
		private static string _imServer64str;
		private static string _applicationPoolIM = null;
		private static string _applicationPoolPortal = null;

		public static string Action
		{
			get { return m_Action; }
		}

		public static string InstallDir
		{
			get { return m_InstallDir; }
		}

		public static string InstallDirWeb
		{
			get { return m_InstallDirWeb; }
		}

		public static string SqlServer
		{
			get { return m_SqlServer; }
		}

		public static string SqlUser
		{
			get { return m_SqlUser; }
		}

		public static string SqlPassword
		{
			get { return m_SqlPassword; }
		}

		public static string SqlDatabase
		{
			get { return m_SqlDatabase; }
		}

		public static string WebServerName
		{
			get { return m_WebServerName; }
		}

		public static string LogFile
		{
			get { return m_LogFile; }
		}

		public static string SmtpServer
		{
			get { return m_SmtpServer; }
		}

		public static string TempDir
		{
			get { return m_TempDir; }
		}

		/// <summary>
		/// This name is fixed in code and no switch can change it, unlike the password that goes
		/// with it.
		/// </summary>
		public static string SqlIbnUser
		{
			get { return "IBN"; }
		}

		public static string SqlIbnPassword
		{
			get { return m_SqlIbnPassword; }
		}

		public static string CompanyName
		{
			get { return m_CompanyName; }
		}

		public static string Description
		{
			get { return m_Description; }
		}

		public static string Domain
		{
			get { return m_Domain; }
		}

		public static string DomainOld
		{
			get { return m_DomainOld; }
		}

		public static string Language
		{
			get { return m_Language; }
		}

		public static string Edition
		{
			get { return m_Edition; }
		}

		public static bool UpdateRegistry
		{
			get { return m_UpdateRegistry; }
		}

		public static string RenameFrom
		{
			get { return m_From; }
		}

		public static string RenameTo
		{
			get { return m_To; }
		}

		/// <summary>
		/// Unlike the properties above, these four have setters, so other code can change them
		/// after Init.
		/// </summary>
		public static long SiteId
		{
			get { return _siteId; }
			set { _siteId = value; }
		}

		public static bool ImServer64
		{
			get { return _imServer64; }
			set { _imServer64 = value; }
		}
		public static string ApplicationPoolIM
		{
			get { return _applicationPoolIM; }
			set { _applicationPoolIM = value; }
		}
		public static string ApplicationPoolPortal
		{
			get { return _applicationPoolPortal; }
			set { _applicationPoolPortal = value; }
		}


		/// <summary>
		/// Returns true only for the actions install, remove and rename, and only when that
		/// action's required values are present. An unknown or missing action returns false.
		/// </summary>
		public static bool Init(string[] args)
		{
			//IM Server Enabled
			_imServer64 = RegistrySettings.ReadBool("IM_SERVER_64", false);
			_applicationPoolIM = RegistrySettings.ReadString("ApplicationPoolIM");
			_applicationPoolPortal = RegistrySettings.ReadString("ApplicationPoolPortal");


			// An argument counts only if it starts with - or /, and the colon must come after at
			// least one key character. For example, "/db:Ibn" gives key "db" and value "Ibn",
			// while "-:x" or "/db" is ignored.
			foreach (string s in args)
			{
				if ((s.Length >= 1)
					&& ((s[0] == '-') || (s[0] == '/')))
				{
					int n = s.IndexOf(":", 1);
					if (n > 1)
					{
						// Keys are lower-cased but values keep their case, so "/DB:Ibn" and
						// "/db:Ibn" are the same.
						string key = s.Substring(1, n - 1).ToLower();
						string value = s.Substring(n + 1);
						// One pair of surrounding quotes is removed, so "/cn:\"My Co\"" gives My
						// Co. A bare pair of quotes becomes empty and then null.
						if ((value.Length >= 2) && (value.StartsWith("\"")) && (value.EndsWith("\"")))
							value = value.Substring(1, value.Length - 2);
						// An empty value becomes null, so "/app:" clears the pool name read from
						// the registry.
						if (value.Length == 0)
							value = null;
						// Unknown keys are skipped. If a key is repeated, the later value replaces
						// the earlier one.
						switch (key)
						{
							
							case "act":
								m_Action = value.ToLower();
								break;
							case "api":
								_applicationPoolIM = value;
								break;
							case "app":
								_applicationPoolPortal = value;
								break;
							case "cd":
								m_Description = value;
								break;
								case "cn":
								m_CompanyName = value;
								break;
							case "db":
								m_SqlDatabase = value;
								break;
							case "dom":
								m_Domain= value;
								break;
							case "domold":
								m_DomainOld = value;
								break;
							case "e":
								m_Edition = value;
								break;
							case "from":
								m_From = value;
								break;
							case "id":
								m_InstallDir = value;
								break;
							// bool.Parse accepts "true" or "false" in any letter case and throws
							// FormatException on other text.
							case "im64":
								_imServer64str = value;
								_imServer64 = bool.Parse(value);
								break;
							case "l":
								m_LogFile = value;
								break;
							case "lng":
								m_Language = value;
								break;
							case "nm":
								m_WebServerName = value;
								break;
							// A non-numeric value throws here. The invariant culture keeps parsing
							// the same on every machine locale.
							case "nu":
								_siteId = long.Parse(value, CultureInfo.InvariantCulture);
								break;
							case "p":
								m_SqlPassword = value;
								break;
							case "pi":
								m_SqlIbnPassword = value;
								break;
							// Only the exact lowercase "true" turns this on, so "True" leaves it
							// false.
							case "reg":
								m_UpdateRegistry = ( value == "true");
								break;
							case "s":
								m_SqlServer = value;
								break;
							case "smtp":
								m_SmtpServer = value;
								break;
							case "td":
								m_TempDir = value;
								break;
							case "to":
								m_To = value;
								break;
							case "u":
								m_SqlUser = value;
								break;
						}
					}
				}
			}

			bool ret = false;
			switch (m_Action)
			{
				// Defaults fill only the values left unset, and they are filled before the
				// required-value check. "%TEMP%" is stored as literal text.
				case "install":
					{
						if (m_WebServerName == null)
							m_WebServerName = "IBN 4.5";
						if (m_SmtpServer == null)
							m_SmtpServer = "localhost";
						if (m_TempDir == null)
							m_TempDir = "%TEMP%";

						ret =
							(m_InstallDir != null)
							&& (m_SqlServer != null)
							&& (m_SqlUser != null)
							&& (m_SqlDatabase != null)
							&& (m_CompanyName != null)
							&& (m_Domain != null)
							&& (m_Language != null);
					}
					break;

				// The site id starts at 0, so remove needs only an install directory unless a
				// negative number is passed with /nu:.
				case "remove":
					ret =
						(m_InstallDir != null)
						&& (_siteId >= 0);
					break;

				case "rename":
					ret =
						(m_From != null)
						&& (m_To != null);
					break;
			}

			// No switch sets the web directory, so it is always derived, for every action. For
			// example, "/id:C:\Ibn" gives "C:\Ibn\Web", and with no install directory the result
			// is "\Web".
			if (m_InstallDirWeb == null)
				m_InstallDirWeb = m_InstallDir + "\\Web";

			return ret;
		}
	}

	enum McIbnConfig
	{
		Root = 0,
		Portal = 1,
		AlertService = 2,
		ScheduleService = 3
	}

	enum McIbnAction
	{
		Database = 0,
		WebServer = 1,
		WebExtension = 2,
		Services = 3,
		ImServer = 4,
		PoolIM = 5,
		PoolPortal = 6
	}

	/// <summary>
	/// Each member has an explicit number, so reordering them does not change any code.
	/// </summary>
	enum Error
	{
		Unknown = -1,
		OK = 0,

		InvalidArgs = 10001,

		CompanyExists = 10015,
		CompanyError = 10016,
		AddCompanyRecord = 10017,
		AddHostHeader = 10018,
		AddVirtualDir = 10019,
		CreatePortalDB = 10020,
		AddSchedulerRecord = 10021,
		FillTables = 10022
	}
}
