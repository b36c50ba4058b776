using System.Diagnostics;

namespace Mediachase.Ibn
{
	/// <summary>
	/// Writes the service's entries to its own event log. The installer creates the log and its
	/// source; when they are missing they are created on the first entry.
	/// </summary>
	internal class Log
	{
		internal const string Name = "IBN";
		internal const string Source = Constants.Name;

		private Log()
		{ }

		internal static void WriteEntry(string message)
		{
			WriteEntry(message, EventLogEntryType.Information);
		}

		internal static void WriteEntry(string message, EventLogEntryType type)
		{
			if (!EventLog.SourceExists(Source))
				EventLog.CreateEventSource(Source, Name);
			EventLog.WriteEntry(Source, message, type);
		}
	}
}
