namespace Mediachase.Ibn
{
	#region DeepElement
	/// <summary>
	/// Represents deep tables
	/// </summary>
	public class DeepElement
	{
		/// <summary>
		/// Left at the enum's zero value when the parameterless constructor is used.
		/// </summary>
		private DeepLevel _level;
		private string _table;

		#region DeepElement()
		/// <summary>
		/// Initializes a new instance of the <see cref="DeepElement"/> class.
		/// </summary>
		public DeepElement()
		{
		}
		#endregion

		#region DeepElement(string table, DeepLevel level)
		/// <summary>
		/// Initializes a new instance of the <see cref="DeepElement"/> class.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <param name="level">The level.</param>
		public DeepElement(string table, DeepLevel level)
		{
			// Name is stored as given. DeepElementList matches it ignoring case.
			_table = table;
			_level = level;
		}
		#endregion

		/// <summary>
		/// Gets or sets the name of the table.
		/// </summary>
		/// <value>The name of the table.</value>
		public string TableName
		{
			get
			{
				return _table;
			}
			set
			{
				_table = value;
			}
		}

		/// <summary>
		/// Gets or sets the level.
		/// </summary>
		/// <value>The level.</value>
		public DeepLevel Level
		{
			get
			{
				return _level;
			}
			set
			{
				_level = value;
			}
		}
	}
	#endregion
}
