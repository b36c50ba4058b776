using System;
using System.Collections;
using System.Collections.Specialized;

namespace Mediachase.Ibn
{
	/// <summary>
	/// Describes one table in a query tree: its columns, SQL source and child tables. ParentTable
	/// is set by the owning parent's ChildTables list, not by this class.
	/// </summary>
	public class DataTableInfo 
	{
		private string _tableName;
		private ColumnInfoList _columns = new ColumnInfoList();
		private string _parentObjectColumnName;
		private DataTableInfoList _childTables;
		private DataTableInfo _parenTable;
		private string _sqlTableName;
		/// <summary>
		/// Starts as empty rather than null, unlike the other names.
		/// </summary>
		private string _sqlTableAlias = String.Empty;
		private string _sqlTemplate;
		private StringCollection _metaDataExtensions = new StringCollection();
		private Hashtable _metaFieldNames = new Hashtable();
		private Hashtable _columnNames = new Hashtable();

		public DataTableInfo()
		{
			// Every constructor runs this first, so ChildTables is never null and is owned by this
			// instance. Its insert hooks set each child's ParentTable.
			_childTables = new DataTableInfoList(this);
		}

		public DataTableInfo(string tableName, string sqlTableName, string parentObjectColumnName, string sqlTemplate, string[] metaDataExtensions, ColumnInfo[] columns, DataTableInfo[] childTables):this()
		{
			_tableName = tableName;
			_sqlTableName = sqlTableName;
			_parentObjectColumnName = parentObjectColumnName;
			_sqlTemplate = sqlTemplate;
			if (metaDataExtensions != null)
				_metaDataExtensions.AddRange(metaDataExtensions);
			if (columns != null)
				Columns.AddRange(columns);
			if (childTables != null)
				ChildTables.AddRange(childTables);
		}

		/// <summary>
		/// Sets the parent table.
		/// </summary>
		/// <param name="table">The table.</param>
		public void SetParentTable(DataTableInfo table)
		{
			// Changes only this table's link. The parent's ChildTables is left as it is, so the
			// list hooks are the normal caller.
			_parenTable = table;
		}

		/// <summary>
		/// Gets or sets the name of the table.
		/// </summary>
		/// <value>The name of the table.</value>
		public string TableName
		{
			get
			{
				return _tableName;
			}
			set
			{
				_tableName = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the SQL table.
		/// </summary>
		/// <value>The name of the SQL table.</value>
		public string SqlTableName
		{
			get
			{
				return _sqlTableName;
			}
			set
			{
				_sqlTableName = value;
			}
		}

		/// <summary>
		/// Gets or sets the SQL table alias.
		/// </summary>
		/// <value>The SQL table alias.</value>
		public string SqlTableAlias
		{
			get
			{
				return _sqlTableAlias;
			}
			set
			{
				_sqlTableAlias = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance has meta data extension.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has meta data extension; otherwise, <c>false</c>.
		/// </value>
		public bool HasMetaDataExtension
		{
			get
			{
				return _metaDataExtensions.Count > 0;
			}
		}

		/// <summary>
		/// Gets the meta data extensions.
		/// </summary>
		/// <value>The meta data extensions.</value>
		public StringCollection MetaDataExtensions
		{
			get
			{
				return _metaDataExtensions;
			}
		}

		/// <summary>
		/// Gets or sets the main parent object column name.
		/// </summary>
		/// <value>The name of the parent object column.</value>
		public string ParentObjectColumnName
		{
			get
			{
				return _parentObjectColumnName;
			}
			set
			{
				_parentObjectColumnName = value;
			}
		}

		/// <summary>
		/// Gets or sets the SQL template.
		/// </summary>
		/// <value>The SQL template.</value>
		public string SqlTemplate
		{
			get
			{
				return _sqlTemplate;
			}
			set
			{
				_sqlTemplate = value;
			}
		}

		/// <summary>
		/// Gets the child tables.
		/// </summary>
		/// <value>The child tables.</value>
		public DataTableInfoList ChildTables
		{
			get
			{
				return _childTables;
			}
		}

		/// <summary>
		/// Gets the columns.
		/// </summary>
		/// <value>The columns.</value>
		public ColumnInfoList Columns
		{
			get
			{
				return _columns;
			}
		}

		/// <summary>
		/// Gets the parent table.
		/// </summary>
		/// <value>The parent table.</value>
		public DataTableInfo ParentTable
		{
			get
			{
				return _parenTable;
			}
		}

		/// <summary>
		/// Gets the primary key.
		/// </summary>
		/// <value>The primary key.</value>
		public ColumnInfo PrimaryKey
		{
			get
			{
				// Returns the first column flagged as primary key, or null when none is flagged.
				foreach (ColumnInfo ci in Columns)
				{
					if (ci.IsPrimaryKeyColumn)
						return ci;
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the info columns.
		/// </summary>
		/// <value>The info columns.</value>
		public ColumnInfo[] InfoColumns
		{
			get
			{
				ArrayList list = new ArrayList();
				foreach (ColumnInfo ci in Columns)
				{
					if (ci.IsInfoColumn)
						list.Add(ci);
				}

				// Keeps column order. Returns an empty array, not null, when no column matches.
				return (ColumnInfo[])list.ToArray(typeof (ColumnInfo));
			}
		}

		public ColumnInfo[] MetaDataColumns
		{
			get
			{
				ArrayList list = new ArrayList();
				foreach (ColumnInfo ci in Columns)
				{
					if (ci.IsMetaDataColumn)
						list.Add(ci);
				}

				return (ColumnInfo[])list.ToArray(typeof (ColumnInfo));
			}
		}

		public Hashtable ColumnNames
		{
			get
			{
				return _columnNames;
			}
		}

		public Hashtable MetaFieldNames
		{
			get
			{
				return _metaFieldNames;
			}
		}

		/// <summary>
		/// Returns distinct meta class names in first-seen column order. The check is
		/// case-sensitive, so "A" and "a" are both kept.
		/// </summary>
		public string[] GetUniqueMetaClasses()
		{
			StringCollection collection = new StringCollection();
			foreach (ColumnInfo colInfo in _columns)
			{
				foreach (string metaClassName in colInfo.MetaDataClasses)
				{
					if (!collection.Contains(metaClassName))
						collection.Add(metaClassName);
				}
			}

			// If no column names a meta class, the first meta data extension is used instead. With
			// no extensions either, reading index 0 throws.
			if (collection.Count == 0)
				collection.Add(_metaDataExtensions[0]);

			string[] retVal = new string[collection.Count];
			collection.CopyTo(retVal, 0);

			return retVal;
		}
	}
}
