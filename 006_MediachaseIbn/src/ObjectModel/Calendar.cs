namespace Mediachase.Ibn.ObjectModel
{
	/// <summary>
	/// Identifies a working calendar.
	/// </summary>
	public class Calendar : IbnObject
	{
	}
}
