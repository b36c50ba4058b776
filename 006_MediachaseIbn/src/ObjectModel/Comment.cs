namespace Mediachase.Ibn.ObjectModel
{
	/// <summary>
	/// A comment on an IBN object.
	/// </summary>
	public class Comment : IbnObject
	{
		public string Text;
	}
}
