/*
 * Process-wide static log: Open remembers a path and appends to that file, WriteMessage echoes
 * each line to the console and, while a writer is open, to the file, Close releases the writer,
 * and Show opens the path in Notepad.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace IbnServer
{
	public class LogFile
	{
		static string m_FilePath;
		static StreamWriter m_Writer;


		// Opens log file
		public static void Open(string FilePath)
		{
			m_FilePath = FilePath;
			if (FilePath != null)
			{
				// Passing true appends to an existing file instead of overwriting it.
				m_Writer = new StreamWriter(FilePath, true);
			}
		}

		// Closes log file
		public static void Close()
		{
			try
			{
				if (m_Writer != null)
				{
					m_Writer.Flush();
					m_Writer.Close();
					m_Writer = null;
				}
			}
			catch
			{}
		}

		public static void WriteMessageFormat(string format, params object[] args)
		{
			WriteMessage(String.Format(format, args));
		}

		public static void WriteMessage(string message)
		{
			try
			{
				if (m_Writer != null)
				{
					m_Writer.WriteLine(message);
					// Flushing after every line keeps the file current between writes.
					m_Writer.Flush();
				}
				Console.WriteLine(message);
			}
			catch
			{}
		}

		public static void Show()
		{
			// Close leaves the path set, so Show still works after closing.
			if (m_FilePath != null)
			{
				Process proc = new Process();
				proc.StartInfo.FileName = "notepad.exe";
				proc.StartInfo.Arguments = m_FilePath;
				proc.Start();
			}
		}

	}
}
