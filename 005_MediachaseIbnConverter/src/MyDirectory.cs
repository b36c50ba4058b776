/*
 * Models one node of a folder tree copied from the source FOLDERS table into fsc_Directories in
 * the target database. LoadList reads every folder row into a Hashtable keyed by FolderId, while
 * Children and Assets are left empty by this class. Each recursive walk then starts from a root.
 * SetParentPath must run before CreateDirectories, because the Path it computes is what gets
 * inserted. CreateDirectories stores ContainerKey, which SetSecurity reads, so SetSecurity comes
 * after it. RenameFiles works on one directory only and changes titles that CreateFiles later
 * saves.
 */
using System;
using System.Collections;
using System.Data;
using Mediachase.Ibn.ControlSystem;
using Mediachase.Database;

namespace Mediachase.Ibn.Converter
{
	/// <summary>
	/// Summary description for MyDirectory.
	/// </summary>
	public class MyDirectory
	{
		#region --- Public fields ---

		public int          FolderId;
		public int          ParentId;
		public string       Name;
		public int          CreatorId;
		public bool         IsSecurityInhereted;
		public int					ObjectId;
		public DirectoryType Type;

		/// <summary>
		/// Dotted chain of ancestor ids that ends with '.', for example "." at the top and ".5."
		/// for a child of folder 5.
		/// </summary>
		public string				Path;
		public string				ContainerKey;
		public DateTime			CreatedDate		= DateTime.UtcNow;

		public ArrayList		Children			= new ArrayList();
		public ArrayList		Assets				= new ArrayList();

		#endregion

		#region --- Constructors ---

		public MyDirectory()
		{
			// XML serializer constructor
		}

		public MyDirectory(DirectoryType type)
		{
			Type				= type;
			// The enum value becomes the id. CreateDirectories and SetSecurity skip any node whose
			// FolderId is 0 or negative, so such a root is never written itself, but its children
			// still are.
			FolderId		= (int)type;
			Name				= "root";
			Path				= ".";
		}

		public MyDirectory(int folderId, int objectTypeId, int objectId)
		{
			switch (objectTypeId)
			{
				case 4:
					Type = DirectoryType.Event;
					break;
				case 7:
					Type = DirectoryType.Issue;
					break;
				case 12:
					Type = DirectoryType.IssueRequest;
					break;
				case 5:
					Type = DirectoryType.Task;
					break;
				case 6:
					Type = DirectoryType.Todo;
					break;
				default:
					throw new Exception(string.Format("Unsupported ObjectTypeId: {0}.", objectTypeId));
			}

			ObjectId		= objectId;
			FolderId		= folderId;
			Name				= "root";
			Path				= ".";
		}

		#endregion

		#region --- Public methods ---

		/// <summary>
		/// LEFT JOIN keeps folders that have no FOLDER_PROJECT row. If a folder has several project
		/// rows, the later row overwrites the earlier one under the same key.
		/// </summary>
		public static Hashtable LoadList(DBHelper source)
		{
			Hashtable list = new Hashtable();
			using (IDataReader reader = source.RunTextDataReader("SELECT F.*, P.ProjectId, P.IsRoot FROM [FOLDERS] F LEFT JOIN [FOLDER_PROJECT] P ON (P.FolderId = F.FolderId)"))
			{
				while (reader.Read())
				{
					MyDirectory item = Load(reader);
					// Add item to list
					list[item.FolderId] = item;
				}
			}
			return list;
		}

		public static MyDirectory Load(IDataRecord reader)
		{
			MyDirectory n		= new MyDirectory();

			n.FolderId			= (int)reader["FolderId"];
			n.ParentId			= (int)reader["ParentId"];
			n.Name					= reader["Name"].ToString();
			n.CreatedDate		= (DateTime)reader["CreatedDate"];
			// A null CreatorId becomes 0.
			n.CreatorId			= (reader["CreatorId"] != DBNull.Value) ? (int)reader["CreatorId"] : 0;
			n.IsSecurityInhereted	= (bool)reader["IsSecurityInhereted"];
			// A null ProjectId turns into an empty string, so it gives 0. That makes the folder
			// ContentType on the next line instead of Project.
			n.ObjectId			= (reader["ProjectId"].ToString().Length > 0) ? (int)reader["ProjectId"] : 0;
			n.Type = (n.ObjectId > 0) ? DirectoryType.Project : DirectoryType.ContentType;

			return n;
		}

		/// <summary>
		/// Rebuilds Path for this node and its whole subtree. Example: a top-level folder 5 gets
		/// "." and passes ".5" down. Its child gets ".5." and passes ".5.12" to folder 12's
		/// children, which get ".5.12.". Any node with ParentId 0 resets to ".".
		/// </summary>
		public void SetParentPath(string parentPath)
		{
			if (ParentId > 0)
				Path		= parentPath + ".";
			else
				Path		= ".";

			foreach (MyDirectory n in Children)
				n.SetParentPath(Path + FolderId.ToString());
		}

		public void CreateDirectories(DBHelper source, DBHelper target)
		{
			// Nodes that fail this guard are not inserted, but the loop below still recurses into
			// their children.
			if (FolderId > 0)
			{
				// Stored on the instance because SetSecurity later builds the container from it.
				ContainerKey = GetContainerKey();

				// Create directory entry
				target.RunText("INSERT INTO [fsc_Directories] ([DirectoryId], [ContainerKey], [Name], [Path], [ParentDirectoryId], [CreatorId], [Created], [ModifierId], [Modified]) values (@p1, @p2, @p3, @p4, @p5, @p6, @p7, @p6, @p7)",
					DBHelper.MP("@p1", SqlDbType.Int, FolderId),
					DBHelper.MP("@p2", SqlDbType.NVarChar, ContainerKey),
					DBHelper.MP("@p3", SqlDbType.NVarChar, Name),
					DBHelper.MP("@p4", SqlDbType.NVarChar, Path),
					DBHelper.MP("@p5", SqlDbType.Int, (ParentId > 0) ? (object)ParentId : (object)DBNull.Value),
					DBHelper.MP("@p6", SqlDbType.Int, CreatorId),
					DBHelper.MP("@p7", SqlDbType.DateTime, CreatedDate)
					);

				// Create ACL entry
				target.RunText(string.Format("INSERT INTO [fsc_AccessControlLists] ([DirectoryId], [IsInherited]) VALUES ({0}, 1)", FolderId));
			}

			foreach (MyDirectory n in Children)
				n.CreateDirectories(source, target);
		}

		private string GetContainerKey()
		{
			switch (Type)
			{
				case DirectoryType.SystemPicture:
				case DirectoryType.ContentType:
				case DirectoryType.Workspace:
					return Type.ToString();

				case DirectoryType.Event:
				case DirectoryType.Project:
				case DirectoryType.Task:
					return string.Format("{0}Id_{1}", Type, ObjectId);
				case DirectoryType.Issue:
					return string.Format("IncidentId_{0}", ObjectId);
				case DirectoryType.IssueRequest:
					return string.Format("Pop3MailRequestId_{0}", ObjectId);
				case DirectoryType.Todo:
					return string.Format("ToDoId_{0}", ObjectId);
				default:
					throw new Exception(string.Format("Unsupported directory type: {0}.", Type));
			}
		}

		/// <summary>
		/// Assets holds AssetId integers that are looked up in the files table. Ids with no entry
		/// are skipped without error. Saves files before descending into subfolders.
		/// </summary>
		public void CreateFiles(DBHelper target, Hashtable files)
		{
			// Create files
			foreach (int n in Assets)
			{
				MyFile x = (MyFile)files[n];
				if (x != null)
					x.Save(target, FolderId);
			}

			// Create all subfolders
			foreach (MyDirectory n in Children)
				n.CreateFiles(target, files);
		}

		/// <summary>
		/// Makes titles unique inside this directory only, ignoring case. It does not recurse.
		/// Example: two assets titled "Report.doc" become "Report.doc" and "Report[2].doc", and a
		/// third becomes "Report[3].doc". A title with no dot, such as "readme", becomes
		/// "readme[2]".
		/// </summary>
		public void RenameFiles(Hashtable files)
		{
			ArrayList names = new ArrayList();
			foreach (int n in Assets)
			{
				MyFile x = (MyFile)files[n];
				if (x != null)
				{
					// Modify file name
					string name = x.Title;
					string oName = name.ToLower();
					// Position of the last dot in the original title, so the suffix goes before
					// the final extension: "a.b.txt" becomes "a.b[2].txt".
					int num = name.LastIndexOf('.');
					int counter = 1;
					while (names.Contains(oName))
					{
						counter++;
						if (num < 0)
						{
							name = string.Format("{0}[{1}]", x.Title, counter);
						}
						else
						{
							name = string.Format("{0}[{1}].{2}", x.Title.Substring(0, num), counter, x.Title.Substring(num + 1));
						}
						oName = name.ToLower();
					}
					x.Title = name;
					names.Add(oName);
				}
			}
		}

		/// <summary>
		/// Needs ContainerKey from CreateDirectories. Non-workspace directories copy the default
		/// entries of the FileLibrary container. Workspace directories instead rebuild their
		/// explicit, non-inherited entries from FOLDER_ACCESS.
		/// </summary>
		public void SetSecurity(DBHelper source, FileStorage fs)
		{
			if (FolderId > 0)
			{
				BaseIbnContainer ctx = BaseIbnContainer.Create("FileLibrary", ContainerKey);
				DefaultAccessControlList defACL	= ctx.Info.Controls["FileStorage"].DefaultAccessControlList;
				AccessControlList acl						= AccessControlList.GetACL(FolderId);
		
				if (Type != DirectoryType.Workspace)
				{
					// assign predefined acl, to current instances
					foreach(AccessControlEntry ace in defACL.GetACL(ContainerKey))
					{
						acl.Add(ace);
					}
				}
				else
				{
					// migrate the workspace acl entries
					using (IDataReader reader = source.RunTextDataReader(string.Format("SELECT [PrincipalId], [AllowLevel], [DenyLevel] FROM [FOLDER_ACCESS] WHERE [FolderId]={0} AND [IsInhereted]=0", FolderId)))
					{
						while (reader.Read())
						{
							int prId = (int)reader["PrincipalId"];
							//Error converting to int on parameters "Allow level" and "Deny level"
							int allLevel = int.Parse(reader["AllowLevel"].ToString());
							int denyLevel = int.Parse(reader["DenyLevel"].ToString());
							// A level of 0 adds no entry. One row can add both an allow entry and
							// a deny entry for the same principal.
							if ( allLevel > 0 )
							{
								acl.Add(new AccessControlEntry(prId, GetAction(allLevel), true));
							}
							if ( denyLevel > 0 )
							{
								acl.Add(new AccessControlEntry(prId, GetAction(denyLevel), false));
							}
						}
					}
				}
				// Writes the list built above in one call, then the loop below handles the
				// subtree.
				AccessControlList.SetACL(fs, acl);
			}
	
			// Create all subfolders
			foreach(MyDirectory n in Children)
				n.SetSecurity(source, fs);
		}

		/// <summary>
		/// Levels 1 to 3 map to Read, Write and Admin. Any other value throws, but the callers
		/// above never pass 0 or less.
		/// </summary>
		private static string GetAction(int accessLevel)
		{
			switch (accessLevel)
			{
				case 1:
					return "Read";
				case 2:
					return "Write";
				case 3:
					return "Admin";
				default:
					throw new Exception(string.Format("Unsupported access level: {0}", accessLevel));
			}
		}

		#endregion
	}
}
