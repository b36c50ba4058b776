namespace Mediachase.Ibn
{
	/// <summary>
	/// Filters and depths for a data set request. It travels as a SOAP parameter, so the
	/// XmlSerializer fills both lists through their Add methods.
	/// </summary>
	public class DataSetBuilderParams
	{
		private FilterElementList _filters = new FilterElementList();
		private DeepElementList _deeps = new DeepElementList();

		public DataSetBuilderParams()
		{
		}

		/// <summary>
		/// Gets the filters.
		/// </summary>
		public FilterElementList Filters
		{
			get { return _filters; }
		}

		/// <summary>
		/// Gets the depth of each table.
		/// </summary>
		public DeepElementList Deeps
		{
			get { return _deeps; }
		}
	}
}
