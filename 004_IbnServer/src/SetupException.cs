using System;

namespace IbnServer
{
	/// <summary>
	/// A failed setup step, with the exit code that tells which one.
	/// </summary>
	internal class SetupException : Exception
	{
		private Error _error;

		public SetupException(Error error, string message, Exception innerException)
			: base(message, innerException)
		{
			_error = error;
		}

		public Error Error
		{
			get { return _error; }
		}
	}
}
