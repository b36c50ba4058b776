namespace Mediachase.Ibn.ObjectModel
{
	/// <summary>
	/// Identifies an IBN issue.
	/// </summary>
	public class Issue : IbnObject
	{
	}
}
