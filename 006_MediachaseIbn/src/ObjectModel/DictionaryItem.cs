namespace Mediachase.Ibn.ObjectModel
{
	/// <summary>
	/// An item of one of the portal's dictionaries.
	/// </summary>
	public class DictionaryItem : IbnObject
	{
		public DictionaryType Type;
	}
}
