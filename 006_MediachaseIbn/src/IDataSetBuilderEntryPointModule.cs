using System.Collections.Specialized;
using System.Data;

namespace Mediachase.Ibn
{
	/// <summary>
	/// Interface for entry point module
	/// </summary>
	public interface IDataSetBuilderEntryPointModule
	{
		/// <summary>
		/// Receives the caller's parameters, such as PortalConnectionString, before any other
		/// member is called.
		/// </summary>
		void Init(NameValueCollection parameters);

		/// <summary>
		/// Get entry points that user allow access to
		/// </summary>
		string[] GetEntryPoints();

		/// <summary>
		/// Checks if enty point exists
		/// </summary>
		bool ContainsEntryPoint(string entryPoint);
		
		/// <summary>
		/// Gives the table tree that the DL and DLD depth forms walk, from the root through
		/// ChildTables.
		/// </summary>
		DataTableInfo GetRootTableInfo(string entryPoint);

		/// <summary>
		/// Returns <see cref="System.Data.DataSet"/> for entry point with specified filter and deep parameters
		/// </summary>
		DataSet GetDataSet(string entryPoint, DataSetBuilderParams dsparams, NameValueCollection parameters);
	}
}
