/*
 * Builds two MariaDB databases from the schema script, fills the source with folders, access rows,
 * assets, issues, comments and a forum, gives the target a few rows of its own, and runs the
 * converter once in the fixture. xUnit's class fixture shares that one conversion among the four
 * tests, so the tests only read. Rows turns each result row into a pipe-joined string, and each
 * test compares those strings, in ORDER BY order, with the expected list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mediachase.Database;
using Mediachase.Ibn.Converter;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// Converts a small source database, filled here, into a new target database with the example's
	/// calls, once for the tests below.
	/// </summary>
	public class ConversionFixture
	{
		/// <summary>
		/// The converted database; every test reads it through Rows.
		/// </summary>
		public readonly DBHelper Target;

		public ConversionFixture()
		{
			DBHelper source = CreateDatabase("convsource");
			Target = CreateDatabase("convtarget");
			// The folders form the tree 1 → 5 → 7 plus a second root 9 tied to project 42;
			// principal 3 is the only group, and folder 7 has no creator. Assets 10 and 11 share
			// the name Report.doc, while 12 is a link with a title and no file name. Of the two
			// discussion rows, the test expects only "First comment" as a text node.
			source.RunText(@"INSERT INTO PRINCIPALS (PrincipalId, IsGroup) VALUES (1, 0), (2, 0), (3, 1);
				INSERT INTO FOLDERS (FolderId, ParentId, Name, CreatedDate, CreatorId) VALUES (1, 0, 'Root', NOW(), 1), (5, 1, 'Docs', NOW(), 1), (7, 5, 'Specs', NOW(), NULL), (9, 0, 'Project', NOW(), 1);
				INSERT INTO FOLDER_PROJECT (FolderId, ProjectId) VALUES (9, 42);
				INSERT INTO FOLDER_ACCESS (FolderId, PrincipalId, AllowLevel, DenyLevel, IsInhereted) VALUES (1, 2, 1, 0, 0), (1, 3, 0, 2, 0), (1, 1, 3, 0, 1);
				INSERT INTO ASSETS (AssetId, FolderId) VALUES (10, 5), (11, 5), (12, 5);
				INSERT INTO ASSET_VERSIONS (AssetId, IsInternal, URL, FileName, Title, ContentTypeId, CreatedDate, CreatorId) VALUES
					(10, 1, 'GetFile.aspx?id=100', 'Report.doc', NULL, 1, NOW(), 1), (11, 1, 'GetFile.aspx?id=101', 'Report.doc', NULL, 1, NOW(), 1),
					(12, 0, 'http://example.com/', NULL, 'Site', 2, NOW(), 1);
				INSERT INTO INCIDENTS (IncidentId, UID, CreatorId, ManagerId, Title, CreationDate) VALUES (20, UUID(), 1, 1, 'Crash', NOW()), (21, UUID(), 1, 3, 'Typo', NOW());
				INSERT INTO INCIDENT_RESOURCES (IncidentId, PrincipalId, CanManage) VALUES (20, 1, 1), (20, 2, 0), (21, 1, 0), (21, 2, 0);
				INSERT INTO DISCUSSIONS (ObjectTypeId, ObjectId, CreatorId, CreationDate, Text) VALUES (7, 20, 2, NOW(), 'First comment'), (4, 20, 2, NOW(), 'Not an issue');
				INSERT INTO fsc_Forums (ForumId, ContainerKey, Name, Created) VALUES (900, 'IncidentId_20', '', NOW());
				INSERT INTO fsc_ForumThreads (ThreadId, ForumId, Name, Created) VALUES (910, 900, '', NOW());");
			// What the target already holds: the issues' resources, the forum of issue 20, and a file
			// of issue 20 with an older version.
			Target.RunText(@"INSERT INTO fsc_Forums (ForumId, ContainerKey, Name, Created) VALUES (900, 'IncidentId_20', '', NOW());
				INSERT INTO fsc_ForumThreads (ThreadId, ForumId, Name, Created) VALUES (910, 900, '', NOW());
				INSERT INTO INCIDENT_RESOURCES (IncidentId, PrincipalId, CanManage) VALUES (20, 1, 1), (20, 2, 0), (21, 1, 0), (21, 2, 0);
				INSERT INTO fsc_Directories (DirectoryId, ContainerKey, Name, Path, CreatorId, Created, ModifierId, Modified) VALUES (100, 'IncidentId_20', 'root', '.', 1, NOW(), 1, NOW());
				INSERT INTO fsc_Files (FileId, Name, DirectoryId, FileBinaryId, CreatorId, Created, ModifierId, Modified) VALUES (200, 'Log.txt', 100, 300, 1, NOW(), 1, NOW());
				INSERT INTO fsc_Files_History (FileId, FileBinaryId, Name, ModifierId, Modified) VALUES (200, 299, 'Log.txt', 2, NOW());");
			// Runs only after both databases are filled, since it reads the target's existing
			// forum, resources and file too.
			ConverterExample.Program.Convert(source, Target);
		}

		/// <summary>
		/// A new database made from the stand-in schema, batch by batch.
		/// </summary>
		public static DBHelper CreateDatabase(string name)
		{
			// No catalog in this connection string, as the database it names is being dropped and
			// made again.
			new DBHelper("server=127.0.0.1;uid=ibn;pwd=ibn").RunText("DROP DATABASE IF EXISTS " + name + "; CREATE DATABASE " + name);
			DBHelper db = new DBHelper("server=127.0.0.1;Initial Catalog=" + name + ";uid=ibn;pwd=ibn");
			// Four levels up from the test binaries lies the repository root that holds the schema
			// script.
			string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/schema/ibn.sql");
			// Splits at lines holding only GO, the SQL Server batch separator, which is not SQL
			// itself; Multiline lets ^ and $ match at each line, and blank pieces are skipped.
			foreach (string batch in Regex.Split(File.ReadAllText(schema), @"^GO\s*$", RegexOptions.Multiline))
				if (batch.Trim().Length > 0)
					db.RunText(batch);
			return db;
		}

		public List<string> Rows(string sql)
		{
			List<string> rows = new List<string>();
			using (IDataReader reader = Target.RunTextDataReader(sql))
				while (reader.Read())
					rows.Add(String.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader[i]))));
			return rows;
		}
	}

	public class ConverterTests : IClassFixture<ConversionFixture>
	{
		readonly ConversionFixture _db;

		public ConverterTests(ConversionFixture db)
		{
			_db = db;
		}

		[Fact]
		public void FoldersBecomeDirectoriesWithPathsKeysAndAccessLists()
		{
			// Path lists the ancestor ids between dots: folder 7 sits under 5 under 1, so ".1.5.";
			// roots 1 and 9 get "."; 9 takes its key from its FOLDER_PROJECT row.
			Assert.Equal(new[] { "1|.|Workspace", "5|.1.|ContentType", "7|.1.5.|ContentType", "9|.|ProjectId_42" },
				_db.Rows("SELECT DirectoryId, Path, ContainerKey FROM fsc_Directories WHERE DirectoryId < 100 ORDER BY DirectoryId"));
			// Folder 1's entries come from its own access rows: user 2 allowed level 1, group 3
			// denied level 2; the other folders each get one entry for principal 1.
			Assert.Equal(new[] { "1|2|Read|True", "1|3|Write|False", "5|1|Read|True", "7|1|Read|True", "9|1|Admin|True" },
				_db.Rows("SELECT L.DirectoryId, E.PrincipalId, E.Action, E.Allow FROM fsc_AccessControlEntries E JOIN fsc_AccessControlLists L ON L.AclId = E.AclId ORDER BY L.DirectoryId, E.PrincipalId"));
		}

		[Fact]
		public void FilesGetUniqueNamesAndLinksBecomeShortcuts()
		{
			// The second Report.doc in folder 5 gets "[2]" before its extension, and link 12
			// becomes Site.url from its title; binaries are numbered 100 to 102.
			Assert.Equal(new[] { "10|Report.doc|100", "11|Report[2].doc|101", "12|Site.url|102" },
				_db.Rows("SELECT FileId, Name, FileBinaryId FROM fsc_Files WHERE DirectoryId = 5 ORDER BY FileId"));
			using (IDataReader reader = _db.Target.RunTextDataReader("SELECT Data FROM fsc_FileBinaries WHERE FileBinaryId = 102"))
			{
				Assert.True(reader.Read());
				// Encoding.Unicode is UTF-16 little-endian, so the stored shortcut holds two bytes
				// per character.
				Assert.Equal("[InternetShortcut]\r\nURL=http://example.com/", Encoding.Unicode.GetString((byte[])reader["Data"]));
			}
		}

		[Fact]
		public void IssuesGetTheirResponsibleResourcesForumAndThread()
		{
			// Issue 20's manager 1 is a user; issue 21's manager 3 is the group, and its expected
			// row holds -1 with the group flag set.
			Assert.Equal(new[] { "20|1|False", "21|-1|True" }, _db.Rows("SELECT IncidentId, ResponsibleId, IsResponsibleGroup FROM INCIDENTS ORDER BY IncidentId"));
			// The source rows had no responsible column; the expected flags follow each issue's
			// manager.
			Assert.Equal(new[] { "20|1|True", "20|2|False", "21|1|True", "21|2|True" }, _db.Rows("SELECT IncidentId, PrincipalId, IsResponsible FROM INCIDENT_RESOURCES ORDER BY IncidentId, PrincipalId"));
			// Issue 20 keeps the forum 900 and thread 910 already in the target; issue 21 gets the
			// next ids, 901 and 911.
			Assert.Equal(new[] { "IncidentId_20|900|910", "IncidentId_21|901|911" }, _db.Rows("SELECT F.ContainerKey, F.ForumId, T.ThreadId FROM fsc_Forums F JOIN fsc_ForumThreads T ON T.ForumId = F.ForumId ORDER BY F.ContainerKey"));
		}

		[Fact]
		public void CommentsAndIssueFilesBecomeForumNodes()
		{
			// Finds the thread through the forum keyed to issue 20, so the check holds whatever id
			// it has.
			string thread = "(SELECT T.ThreadId FROM fsc_ForumThreads T JOIN fsc_Forums F ON F.ForumId = T.ForumId WHERE F.ContainerKey = 'IncidentId_20')";
			// One text node (type 0) for the comment, and two type-1 nodes with empty text, one
			// per version of the file.
			Assert.Equal(new[] { "0|First comment", "1|", "1|" }, _db.Rows("SELECT NodeType, Text FROM fsc_ForumThreadNodes WHERE ThreadId = " + thread + " ORDER BY NodeType"));
			// The current file moves into its node's directory; the older version gets a new file there.
			Assert.Equal(new[] { "Log.txt|300", "Log.txt|299" }, _db.Rows("SELECT F.Name, F.FileBinaryId FROM fsc_Files F JOIN fsc_Directories D ON D.DirectoryId = F.DirectoryId JOIN fsc_ForumThreadNodes N ON D.ContainerKey = CONCAT('ForumNodeId_', N.NodeId) ORDER BY F.FileId"));
		}
	}
}
