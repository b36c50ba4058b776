namespace Mediachase.Ibn.ObjectModel
{
	/// <summary>
	/// A date and time of the object model.
	/// </summary>
	public class IbnDateTime
	{
		public System.DateTime Value;
	}
}
