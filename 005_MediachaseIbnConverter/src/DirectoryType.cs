namespace Mediachase.Ibn.Converter
{
	/// <summary>
	/// The kind of container a directory belongs to. A root built from a type alone takes the
	/// type's value as its FolderId: the Workspace root is the source's folder 1.
	/// </summary>
	public enum DirectoryType
	{
		Workspace = 1,
		SystemPicture = 2,
		ContentType = 3,
		Project = 4,
		Event = 5,
		Task = 6,
		Todo = 7,
		Issue = 8,
		IssueRequest = 9
	}
}
