using System;
using System.Collections;
using System.Data;
using Mediachase.Database;
using Mediachase.Ibn.ControlSystem;
using Mediachase.Ibn.Converter;

namespace ConverterExample
{
	/// <summary>
	/// Converts a source database into a target database. Arguments: the two connection strings.
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			Convert(new DBHelper(args[0]), new DBHelper(args[1]));
			Console.WriteLine("Converted.");
		}

		/// <summary>
		/// Directories with their tree and paths, files, security, issues with their resources,
		/// then comments and issue files into forum nodes.
		/// </summary>
		public static void Convert(DBHelper source, DBHelper target)
		{
			// Directories: the source's folder 1 is the workspace root.
			Hashtable folders = MyDirectory.LoadList(source);
			folders[(int)DirectoryType.Workspace] = new MyDirectory(DirectoryType.Workspace);
			ArrayList roots = new ArrayList();
			foreach (MyDirectory d in folders.Values)
			{
				MyDirectory parent = (MyDirectory)folders[d.ParentId];
				if (parent != null)
					parent.Children.Add(d);
				else
					roots.Add(d);
			}
			foreach (MyDirectory root in roots)
			{
				root.SetParentPath(".");
				root.CreateDirectories(source, target);
			}

			// Files: each in its folder, names made unique there, links stored as shortcuts.
			int maxFileId = 0;
			int maxBinId = 0;
			Hashtable files = MyFile.LoadList(source, ref maxFileId, ref maxBinId);
			using (IDataReader reader = source.RunTextDataReader("SELECT [AssetId], [FolderId] FROM [ASSETS] ORDER BY [AssetId]"))
			{
				while (reader.Read())
				{
					MyDirectory d = (MyDirectory)folders[(int)reader["FolderId"]];
					if (d != null)
						d.Assets.Add((int)reader["AssetId"]);
				}
			}
			foreach (MyFile f in files.Values)
			{
				if (!f.IsInternal)
				{
					f.BinaryId = ++maxBinId;
					f.SaveBinaryUrl(target);
				}
			}
			foreach (MyDirectory d in folders.Values)
				d.RenameFiles(files);
			foreach (MyDirectory root in roots)
				root.CreateFiles(target, files);

			// Security
			FileStorage fs = new FileStorage(target);
			foreach (MyDirectory root in roots)
				root.SetSecurity(source, fs);

			// Issues with their resources, forums and threads.
			Hashtable issues = MyIssue.LoadList(source);
			foreach (MyIssue i in issues.Values)
			{
				i.LoadResources(source);
				i.Save(target);
				i.UpdateResources(target);
			}

			// Comments and the issues' files become forum nodes.
			ArrayList nodes = new ArrayList();
			MyForumNode.LoadComments(source, nodes);
			MyForumNode.LoadFiles(target, nodes);
			foreach (MyForumNode n in nodes)
				n.Save(target, issues);
		}
	}
}
