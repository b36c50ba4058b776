namespace Mediachase.Ibn.ObjectModel
{
	/// <summary>
	/// Identifies a contact group.
	/// </summary>
	public class ContactGroup : IbnObject
	{
	}
}
