/*
 * Holds one file asset taken from the latest version in ASSET_VERSIONS and written to fsc_Files.
 * LoadList builds a Hashtable keyed by AssetId and raises the caller's maximum file and binary ids
 * as it reads. Internal assets point at an existing binary through the number at the end of their
 * URL. Link assets get a ".url" title, and SaveBinaryUrl can store their target as shortcut text
 * in fsc_FileBinaries.
 */
using System;
using System.Collections;
using System.Data;
using Mediachase.Database;

namespace Mediachase.Ibn.Converter
{
	/// <summary>
	/// Summary description for MyFile.
	/// </summary>
	public class MyFile
	{
		#region --- Public fields ---

		public int						AssetId;
		public bool						IsInternal;
		public string					Title;
		public string					Url;

		public int						CreatorId;
		public DateTime				CreatedDate = DateTime.UtcNow;

		public int						Counter;
		public int						BinaryId;
		public int						ContentTypeId;
		public int						DownloadCount;

		#endregion

		#region --- Constructors ---

		public MyFile()
		{
			// XML serializer constructor
		}

		/// <summary>
		/// Marks the file as internal. Url is left null.
		/// </summary>
		public MyFile(int assetId, string title, int binaryId, int conentTypeId)
		{
			IsInternal		= true;
			AssetId				= assetId;
			Title					= title;
			BinaryId			= binaryId;
			ContentTypeId	= conentTypeId;
		}

		#endregion

		#region --- Public methods ---

		/// <summary>
		/// maxFileId and maxBinId are only ever raised, so their values on entry act as a floor.
		/// Link assets keep BinaryId 0 here and do not lower it.
		/// </summary>
		public static Hashtable LoadList(DBHelper source, ref int maxFileId, ref int maxBinId)
		{
			Hashtable list = new Hashtable();
			// The subquery keeps only the highest VersionId of each asset, so each asset yields
			// its newest version.
			using (IDataReader reader = source.RunTextDataReader("SELECT A.DownloadCount, AV.* FROM [ASSETS] A LEFT JOIN [ASSET_VERSIONS] AV ON (AV.AssetId = A.AssetId) WHERE AV.VersionId IN (SELECT MAX(VersionId) FROM [ASSET_VERSIONS] GROUP BY AssetId)"))
			{
				while (reader.Read())
				{
					MyFile item = Load(reader);
					// Add item to list
					list[item.AssetId] = item;

					if (item.AssetId > maxFileId)
						maxFileId = item.AssetId;

					if (item.BinaryId > maxBinId)
						maxBinId = item.BinaryId;
				}
			}
			return list;
		}

		public static MyFile Load(IDataRecord reader)
		{
			MyFile n				= new MyFile();

			n.AssetId					= (int)reader["AssetId"];
			n.IsInternal			= (bool)reader["IsInternal"];
			n.Url					= reader["URL"].ToString();

			if (n.IsInternal)
			{
				n.Title					= reader["FileName"].ToString();
				// The binary id is the text after the first '='. Example: a URL ending in "=57"
				// gives 57. If the URL has no '=', IndexOf returns -1 and the whole URL is parsed,
				// which throws unless it is numeric.
				int pos					= n.Url.IndexOf("=");
				n.BinaryId				= int.Parse(n.Url.Substring(pos+1));
			}
			else
			{
				n.Title					= reader["Title"].ToString() + ".url";
			}

			n.ContentTypeId			= (int)reader["ContentTypeId"];
			n.DownloadCount			= (int)reader["DownloadCount"];

			n.CreatedDate			= (DateTime)reader["CreatedDate"];
			n.CreatorId				= (int)reader["CreatorId"];

			return n;
		}

		/// <summary>
		/// The creator and creation date are reused as modifier and modified date. dirId is the
		/// target DirectoryId.
		/// </summary>
		public void Save(DBHelper target, int dirId)
		{
			target.RunText("INSERT INTO [fsc_Files] ([FileId], [Name], [DirectoryId], [FileBinaryId], [CreatorId], [Created], [ModifierId], [Modified]) VALUES (@p1, @p2, @p3, @p4, @p5, @p6, @p5, @p6)",
				DBHelper.MP("@p1", SqlDbType.Int, AssetId),
				DBHelper.MP("@p2", SqlDbType.NVarChar, Title),
				DBHelper.MP("@p3", SqlDbType.Int, dirId),
				DBHelper.MP("@p4", SqlDbType.Int, BinaryId),
				DBHelper.MP("@p5", SqlDbType.Int, CreatorId),
				DBHelper.MP("@p6", SqlDbType.DateTime, CreatedDate)
				);
		}

		public void SaveBinaryUrl(DBHelper target)
		{
			// Shortcut text is stored as UTF-16 bytes. BinaryId and ContentTypeId must be set
			// before this call, since they are formatted straight into the SQL.
			string urlContent	= string.Format("[InternetShortcut]\r\nURL={0}", Url);
			target.RunTextInteger(
				string.Format("INSERT INTO [fsc_FileBinaries] ([FileBinaryId], [ContentTypeId], [Data]) VALUES ({0}, {1}, @p1)", BinaryId, ContentTypeId),
				DBHelper.MP("@p1", SqlDbType.Binary, System.Text.Encoding.Unicode.GetBytes(urlContent))
				);
		}

		#endregion
	}
}
