using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;

namespace Mediachase.Ibn
{
	/// <summary>
	/// The entry point modules of one company database: each module named in the config section,
	/// created and initialized with that company's parameters.
	/// </summary>
	public class IbnPortalModulesWrapper
	{
		/// <summary>
		/// Modules by their name in the config section, in the order they were declared.
		/// </summary>
		private OrderedDictionary _modules = new OrderedDictionary();

		public IbnPortalModulesWrapper()
		{
		}

		/// <summary>
		/// Creates each module from its type name and calls its Init with the parameters.
		/// </summary>
		public void Init(Hashtable controlHash, NameValueCollection parameters)
		{
			foreach (DictionaryEntry entry in controlHash)
			{
				IDataSetBuilderEntryPointModule module = (IDataSetBuilderEntryPointModule)Activator.CreateInstance(Type.GetType((string)entry.Value, true));
				module.Init(parameters);
				_modules[entry.Key] = module;
			}
		}

		public void Remove(string name)
		{
			_modules.Remove(name);
		}

		/// <summary>
		/// The entry points of all modules.
		/// </summary>
		public string[] GetEntryPoints()
		{
			ArrayList entryPoints = new ArrayList();
			foreach (IDataSetBuilderEntryPointModule module in _modules.Values)
				entryPoints.AddRange(module.GetEntryPoints());
			return (string[])entryPoints.ToArray(typeof(string));
		}

		public DataSet GetDataSet(string entryPoint, DataSetBuilderParams dsparams, NameValueCollection parameters)
		{
			return GetModule(entryPoint).GetDataSet(entryPoint, dsparams, parameters);
		}

		public DataTableInfo GetRootTableInfo(string entryPoint)
		{
			return GetModule(entryPoint).GetRootTableInfo(entryPoint);
		}

		/// <summary>
		/// The first module that holds the entry point.
		/// </summary>
		private IDataSetBuilderEntryPointModule GetModule(string entryPoint)
		{
			foreach (IDataSetBuilderEntryPointModule module in _modules.Values)
			{
				if (module.ContainsEntryPoint(entryPoint))
					return module;
			}
			throw new ArgumentException("Unknown entry point.", "entryPoint");
		}
	}
}
