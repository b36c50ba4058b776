namespace Mediachase.Ibn.ObjectModel
{
	/// <summary>
	/// Identifies a project portfolio.
	/// </summary>
	public class Portfolio : IbnObject
	{
	}
}
