/*
 * Represents one entry in an issue's discussion thread. It is either a text comment from
 * DISCUSSIONS or a file stored under an "IncidentId_" directory, including older versions from
 * fsc_Files_History. LoadComments and LoadFiles append nodes to a list supplied by the caller.
 * Save finds the owning MyIssue by IssueId and posts into its ThreadId, which MyIssue.Save creates
 * when missing, so issues are saved before nodes. A file node also gets its own directory, keyed
 * by the new node id.
 */
using System;
using System.Collections;
using Mediachase.Database;
using System.Data;

namespace Mediachase.Ibn.Converter
{
	/// <summary>
	/// Summary description for MyForumNode.
	/// </summary>
	public class MyForumNode
	{
		#region --- Fields ---

		public int					IssueId;
		// - Comment
		public int					NodeId;
		public int					CreatorId;
		public DateTime			CreationDate;
		public string				Text;
		// - File
		public bool					IsFile;
		public int					FileId;
		public int FileBinaryId;
		public string Name;
		public int DirectoryId;

		#endregion

		#region --- Constructors ---

		public MyForumNode()
		{
			// XML serialization
		}

		#endregion

		#region --- Load ---

		public static void LoadComments(DBHelper source, ArrayList list)
		{
			// ObjectTypeId 7 is the value that MyDirectory maps to DirectoryType.Issue, so only
			// issue discussions are read.
			using (IDataReader reader = source.RunTextDataReader("SELECT * FROM [DISCUSSIONS] WHERE [ObjectTypeId] = 7"))
			{
				while (reader.Read())
				{
					MyForumNode item = LoadComment(reader);
					list.Add(item);
				}
			}
		}

		/// <summary>
		/// Comment nodes carry no file fields; Save checks IsFile before using them.
		/// </summary>
		private static MyForumNode LoadComment(IDataReader reader)
		{
			MyForumNode item		= new MyForumNode();
			item.IsFile					= false;

			item.IssueId				= (int)reader["ObjectId"];
			item.CreatorId				= (int)reader["CreatorId"];
			item.CreationDate		= (DateTime)reader["CreationDate"];
			item.Text						= reader["Text"].ToString();

			return item;
		}

		/// <summary>
		/// The second SELECT returns history versions with a NULL FileId. UNION, not UNION ALL,
		/// also drops exact duplicate rows.
		/// </summary>
		public static void LoadFiles(DBHelper source, ArrayList list)
		{
			// Load files from history too
			using (IDataReader reader = source.RunTextDataReader("SELECT F.FileId, F.FileBinaryId, F.Name, F.CreatorId, F.Created, D.ContainerKey FROM [fsc_Files] F JOIN [fsc_Directories] D ON D.DirectoryId = F.DirectoryId WHERE D.ContainerKey LIKE 'IncidentId_%' UNION SELECT NULL AS FileId, H.FileBinaryId, H.Name, H.ModifierId AS CreatorId, H.Modified AS Created, D.ContainerKey FROM [fsc_Files_History] H JOIN [fsc_Files] F ON H.FileId = F.FileId JOIN [fsc_Directories] D ON D.DirectoryId = F.DirectoryId WHERE D.ContainerKey LIKE 'IncidentId_%'"))
			{
				while (reader.Read())
				{
					MyForumNode item	= LoadFile(reader);
					list.Add(item);
				}
			}
		}

		private static MyForumNode LoadFile(IDataReader reader)
		{
			MyForumNode item		= new MyForumNode();
			item.IsFile					= true;

			string containerKey		= reader["ContainerKey"].ToString();
			// IssueId is the text after the first '_' in the key. Example: "IncidentId_42" gives
			// 42.
			item.IssueId			= int.Parse(containerKey.Substring(containerKey.IndexOf('_')+1));
			item.CreatorId				= (int)reader["CreatorId"];
			item.CreationDate		= (DateTime)reader["Created"];
			item.Text						= string.Empty;

			// Save treats a negative FileId as a history version that needs a new file row. What
			// this helper returns for NULL decides that choice.
			item.FileId				= Helper.NullToInt32(reader["FileId"]);
			item.FileBinaryId		= (int)reader["FileBinaryId"];
			item.Name				= reader["Name"].ToString();

			return item;
		}

		#endregion

		#region --- Save ---

		/// <summary>
		/// Nodes whose IssueId is not in issues are skipped without error. NodeType is 1 for files
		/// and 0 for comments.
		/// </summary>
		public void Save(DBHelper target, Hashtable issues)
		{
			// Get issue
			MyIssue i				= issues[IssueId] as MyIssue;
			if (i != null)
			{
				// Create node
				NodeId			= target.RunSPInteger("fsc_ForumThreadNodeCreate",
					DBHelper.MP("@ThreadId",			SqlDbType.Int, i.ThreadId),
					DBHelper.MP("@Text",				SqlDbType.NText, Text),
					DBHelper.MP("@Created",				SqlDbType.DateTime, CreationDate),
					DBHelper.MP("@CreatorId",			SqlDbType.Int, CreatorId),
					DBHelper.MP("@CreatorName",			SqlDbType.NVarChar, 255, DBNull.Value),
					DBHelper.MP("@CreatorEmail",		SqlDbType.NVarChar, 50, DBNull.Value),
					DBHelper.MP("@EMailMessageId",		SqlDbType.Int, DBNull.Value),
					DBHelper.MP("@NodeType",			SqlDbType.Int, (IsFile) ? 1 : 0)
					);

				// Create a Directory
				if (IsFile)
				{
					// One root directory per file node, keyed "ForumNodeId_" plus the new NodeId.
					// Its generated id is read back through @@IDENTITY.
					DirectoryId		= target.RunTextInteger("INSERT INTO [fsc_Directories] ([ContainerKey], [Name], [Path], [ParentDirectoryId], [CreatorId], [Created], [ModifierId], [Modified]) values (@p1, @p2, @p3, @p4, @p5, @p6, @p5, @p6) SELECT @retval = @@IDENTITY",
						DBHelper.MP("@p1", SqlDbType.NVarChar, 50, "ForumNodeId_" + NodeId),
						DBHelper.MP("@p2", SqlDbType.NVarChar, 255, "root"),
						DBHelper.MP("@p3", SqlDbType.VarChar, 512, "."),
						DBHelper.MP("@p4", SqlDbType.Int, DBNull.Value),
						DBHelper.MP("@p5", SqlDbType.Int, CreatorId),
						DBHelper.MP("@p6", SqlDbType.DateTime, CreationDate)
						);

					// Create recent file entry
					if (FileId < 0)
					{
						// A history version becomes a new file row that points at the same binary.
						FileId			= target.RunTextInteger("INSERT INTO [fsc_Files] ([Name], [DirectoryId], [FileBinaryId], [CreatorId], [Created], [ModifierId], [Modified]) VALUES (@p1, @p2, @p3, @p4, @p5, @p4, @p5) SELECT @retval = @@IDENTITY",
							DBHelper.MP("@p1", SqlDbType.NVarChar, Name),
							DBHelper.MP("@p2", SqlDbType.Int, DirectoryId),
							DBHelper.MP("@p3", SqlDbType.Int, FileBinaryId),
							DBHelper.MP("@p4", SqlDbType.Int, CreatorId),
							DBHelper.MP("@p5", SqlDbType.DateTime, CreationDate)
							);
					}
					else
					{
						// A current file keeps its id and is moved into the node's directory.
						target.RunText(string.Format("UPDATE [fsc_Files] SET [DirectoryId] = {0} WHERE [FileId] = {1}", DirectoryId, FileId));
					}
				}
			}
		}

		#endregion
	}
}
