namespace Mediachase.Ibn.ObjectModel
{
	/// <summary>
	/// Base of the object model: what identifies an IBN object.
	/// </summary>
	public class IbnObject
	{
		public int Id;
		public string Name;
	}
}
