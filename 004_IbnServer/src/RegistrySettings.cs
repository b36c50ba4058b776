using System;
using System.Globalization;
using Microsoft.Win32;

namespace IbnServer
{
	/// <summary>
	/// Setup values kept under one key of HKEY_LOCAL_MACHINE.
	/// </summary>
	public class RegistrySettings
	{
		public const string KeyName = "SOFTWARE\\Mediachase\\IBN 4.5";

		private RegistrySettings()
		{
		}

		/// <summary>
		/// The value as text, or null when the key or the value is missing.
		/// </summary>
		public static string ReadString(string name)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyName))
			{
				object value = (key == null) ? null : key.GetValue(name);
				return (value == null) ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// The value as a boolean ("True", "False" or a number), or defaultValue when it is missing.
		/// </summary>
		public static bool ReadBool(string name, bool defaultValue)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyName))
			{
				object value = (key == null) ? null : key.GetValue(name);
				return (value == null) ? defaultValue : Convert.ToBoolean(value, CultureInfo.InvariantCulture);
			}
		}
	}
}
