using System;

namespace IbnServer
{
	/// <summary>
	/// The setup command line: installs, removes or renames a company on the database server.
	/// </summary>
	public class Program
	{
		private const string Usage =
			"Usage:\r\n" +
			"  IbnServer /act:install /s:server /u:user [/p:password] /db:database /cn:company /dom:domain /lng:language /id:scriptsDir [/l:logFile]\r\n" +
			"  IbnServer /act:remove /id:installDir /nu:companyId /s:server /u:user [/p:password] /db:database [/l:logFile]\r\n" +
			"  IbnServer /act:rename /from:domain /to:domain /s:server /u:user [/p:password] /db:database [/l:logFile]";

		/// <summary>
		/// Exits with 0 on success, else with the Error code of the failure; after a failure the log
		/// is shown.
		/// </summary>
		public static int Main(string[] args)
		{
			bool valid;
			try
			{
				valid = Settings.Init(args);
			}
			catch (Exception)
			{
				valid = false;
			}
			if (!valid)
			{
				Console.WriteLine(Usage);
				return (int)Error.InvalidArgs;
			}

			LogFile.Open(Settings.LogFile);
			Error result = Error.OK;
			try
			{
				switch (Settings.Action)
				{
					case "install":
						Setup.Install();
						break;
					case "remove":
						Setup.Remove();
						break;
					case "rename":
						Setup.Rename();
						break;
				}
				LogFile.WriteMessageFormat("{0}: done.", Settings.Action);
			}
			catch (Exception ex)
			{
				SetupException setupException = ex as SetupException;
				result = (setupException != null) ? setupException.Error : Error.Unknown;
				LogFile.WriteMessageFormat("{0}: error {1} ({2}).\r\n{3}", Settings.Action, (int)result, result, ex);
			}
			LogFile.Close();

			if (result != Error.OK)
				LogFile.Show();
			return (int)result;
		}
	}
}
