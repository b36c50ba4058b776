namespace Mediachase.Ibn.ObjectModel
{
	/// <summary>
	/// Identifies a resource assigned to an IBN object.
	/// </summary>
	public class Resource : IbnObject
	{
		public ResourceType ResourceType;
		public User User;
		public int Progress;
		/// <summary>
		/// When absent from incoming XML, CanManage and Facultative stay false.
		/// </summary>
		public bool CanManage;
		public bool Facultative;
		public ResourceState State;
	}
}
