namespace Mediachase.Ibn
{
	/// <summary>
	/// Specifies type of column
	/// </summary>
	public enum ColumnType
	{
		/// <summary>
		/// Values 1, 2 and 8 are distinct bits, so they can be combined.
		/// </summary>
		Ordinary = 0,
		/// <summary>
		/// PrimaryKey column
		/// </summary>
		PrimaryKey = 1,
		/// <summary>
		/// Info column. Sets DataTable.InfoTableName attribute instance of DataColumn
		/// </summary>
		Info = 2,
		MetaData = 8,
	}
	/// <summary>
	/// Specifies type of load data in DataSet
	/// </summary>
	public enum DeepLevel
	{
		/// <summary>
		/// Specifies deep level to none
		/// </summary>
		None = 0,
		/// <summary>
		/// Specifies deep level to info
		/// </summary>
		Info = 1,
		/// <summary>
		/// Specifies deep level to fullinfo
		/// </summary>
		FullInfo = 2,
		/// <summary>
		/// Specifies deep level to metadata
		/// </summary>
		MetaField = 4,
	} 

	/// <summary>
	/// Comparison used by a filter element. The numbers are positional.
	/// </summary>
	public enum FilterType
	{
		Equal = 0,
		NotEqual = 1,
		Less = 2,
		LessOrEqual = 3,
		Great = 4,
		GreatOrEqual = 5,
		IsNull = 6,
		IsNotNull = 7,
		In = 8,
		Like = 9,
		CustomFilter = 10,
	}



}
