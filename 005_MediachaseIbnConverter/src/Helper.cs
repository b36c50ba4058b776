using System;

namespace Mediachase.Ibn.Converter
{
	/// <summary>
	/// Reads nullable database values.
	/// </summary>
	public class Helper
	{
		private Helper()
		{
		}

		/// <summary>
		/// -1 for DBNull or null, so callers can tell a missing id by its sign.
		/// </summary>
		public static int NullToInt32(object value)
		{
			return (value == null || value == DBNull.Value) ? -1 : Convert.ToInt32(value);
		}

		/// <summary>
		/// DateTime.MinValue for DBNull or null.
		/// </summary>
		public static DateTime NullToDateTime(object value)
		{
			return (value == null || value == DBNull.Value) ? DateTime.MinValue : (DateTime)value;
		}
	}
}
