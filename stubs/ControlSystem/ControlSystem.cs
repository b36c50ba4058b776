// Stand-in for Mediachase.Ibn.ControlSystem (containers of controls and their access lists): the
// members that part 005 calls. Default access lists come from the config section
// "defaultAccessControlLists"; SetACL writes a directory's entries through the FileStorage's DBHelper.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using Mediachase.Database;

namespace Mediachase.Ibn.ControlSystem
{
	/// <summary>
	/// A container, such as "FileLibrary", opened for one container key, such as "ProjectId_42".
	/// </summary>
	public class BaseIbnContainer
	{
		private ContainerInfo _info;

		private BaseIbnContainer(string containerName, string containerKey)
		{
			_info = new ContainerInfo();
			_info.Controls["FileStorage"] = new ControlInfo(containerName, "FileStorage");
		}

		public static BaseIbnContainer Create(string containerName, string containerKey)
		{
			return new BaseIbnContainer(containerName, containerKey);
		}

		public ContainerInfo Info
		{
			get { return _info; }
		}
	}

	/// <summary>
	/// The controls of a container by name.
	/// </summary>
	public class ContainerInfo
	{
		public readonly Dictionary<string, ControlInfo> Controls = new Dictionary<string, ControlInfo>();
	}

	public class ControlInfo
	{
		private DefaultAccessControlList _defaultAccessControlList;

		public ControlInfo(string containerName, string controlName)
		{
			_defaultAccessControlList = new DefaultAccessControlList(containerName + "/" + controlName);
		}

		public DefaultAccessControlList DefaultAccessControlList
		{
			get { return _defaultAccessControlList; }
		}
	}

	/// <summary>
	/// The entries a new instance of a control gets. The config key is the container and the
	/// control, then the container key's kind: "FileLibrary/FileStorage/ProjectId" for
	/// "ProjectId_42". Its value lists "principal:action:allow" entries, separated by ';'.
	/// </summary>
	public class DefaultAccessControlList
	{
		private string _name;

		public DefaultAccessControlList(string name)
		{
			_name = name;
		}

		public AccessControlEntry[] GetACL(string containerKey)
		{
			int pos = containerKey.IndexOf('_');
			NameValueCollection section = (NameValueCollection)ConfigurationManager.GetSection("defaultAccessControlLists");
			string value = (section == null) ? null : section[_name + "/" + (pos < 0 ? containerKey : containerKey.Substring(0, pos))];

			ArrayList list = new ArrayList();
			if (value != null)
			{
				foreach (string entry in value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] parts = entry.Trim().Split(':');
					list.Add(new AccessControlEntry(int.Parse(parts[0]), parts[1], bool.Parse(parts[2])));
				}
			}
			return (AccessControlEntry[])list.ToArray(typeof(AccessControlEntry));
		}
	}

	public class AccessControlEntry
	{
		public readonly int PrincipalId;
		public readonly string Action;
		public readonly bool Allow;

		public AccessControlEntry(int principalId, string action, bool allow)
		{
			PrincipalId = principalId;
			Action = action;
			Allow = allow;
		}
	}

	/// <summary>
	/// The access list of one directory.
	/// </summary>
	public class AccessControlList : IEnumerable
	{
		private int _directoryId;
		private ArrayList _entries = new ArrayList();

		private AccessControlList(int directoryId)
		{
			_directoryId = directoryId;
		}

		/// <summary>
		/// The list of a directory, to be filled and then written with SetACL.
		/// </summary>
		public static AccessControlList GetACL(int directoryId)
		{
			return new AccessControlList(directoryId);
		}

		public void Add(AccessControlEntry entry)
		{
			_entries.Add(entry);
		}

		public IEnumerator GetEnumerator()
		{
			return _entries.GetEnumerator();
		}

		/// <summary>
		/// Replaces the entries stored for the list's directory with the list's entries.
		/// </summary>
		public static void SetACL(FileStorage fs, AccessControlList acl)
		{
			DBHelper db = fs.Database;
			db.RunText("DELETE E FROM [fsc_AccessControlEntries] E JOIN [fsc_AccessControlLists] L ON L.[AclId] = E.[AclId] WHERE L.[DirectoryId] = @DirectoryId",
				DBHelper.MP("@DirectoryId", SqlDbType.Int, acl._directoryId));
			foreach (AccessControlEntry ace in acl._entries)
			{
				db.RunText("INSERT INTO [fsc_AccessControlEntries] ([AclId], [PrincipalId], [Action], [Allow]) SELECT [AclId], @PrincipalId, @Action, @Allow FROM [fsc_AccessControlLists] WHERE [DirectoryId] = @DirectoryId",
					DBHelper.MP("@PrincipalId", SqlDbType.Int, ace.PrincipalId),
					DBHelper.MP("@Action", SqlDbType.NVarChar, ace.Action),
					DBHelper.MP("@Allow", SqlDbType.Bit, ace.Allow),
					DBHelper.MP("@DirectoryId", SqlDbType.Int, acl._directoryId));
			}
		}
	}

	/// <summary>
	/// The file storage of a database: where access lists are written.
	/// </summary>
	public class FileStorage
	{
		private DBHelper _database;

		public FileStorage(DBHelper database)
		{
			_database = database;
		}

		public DBHelper Database
		{
			get { return _database; }
		}
	}
}
