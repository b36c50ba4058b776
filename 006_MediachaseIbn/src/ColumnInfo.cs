using System.Collections.Specialized;

namespace Mediachase.Ibn
{
	/// <summary>
	/// Describes one column of a <see cref="DataTableInfo"/>. Its ColumnType flags tell whether it
	/// is the primary key, an info column or a meta data column.
	/// </summary>
	public class ColumnInfo
	{
		private string _name;
		private ColumnType _type;
		private StringCollection _metaDataClasses = new StringCollection();

		public ColumnInfo()
		{
		}

		public ColumnInfo(string name, ColumnType type, params string[] metaDataClasses)
		{
			_name = name;
			_type = type;
			if (metaDataClasses != null)
				_metaDataClasses.AddRange(metaDataClasses);
		}

		/// <summary>
		/// Gets or sets the name of the column.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Gets or sets the column type flags.
		/// </summary>
		public ColumnType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public bool IsPrimaryKeyColumn
		{
			get { return (_type & ColumnType.PrimaryKey) == ColumnType.PrimaryKey; }
		}

		public bool IsInfoColumn
		{
			get { return (_type & ColumnType.Info) == ColumnType.Info; }
		}

		public bool IsMetaDataColumn
		{
			get { return (_type & ColumnType.MetaData) == ColumnType.MetaData; }
		}

		/// <summary>
		/// Gets the names of the meta classes whose fields this column carries.
		/// </summary>
		public StringCollection MetaDataClasses
		{
			get { return _metaDataClasses; }
		}
	}
}
