/*
 * Keeps the entry-point module declarations from the configuration section and builds one module
 * wrapper per portal connection string. ReportDataSourceConfigurationHandle.Create reads the
 * section's add, remove and clear nodes and fills a configuration object with them. After that,
 * each GetEntryPoints, GetDataSet or GetRootTableInfo call looks up the wrapper for the caller's
 * PortalConnectionString parameter, creates it the first time that key is seen, and passes the
 * call on to it.
 */
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;

namespace Mediachase.Ibn
{
    /// <summary>
    /// Instantiate and holds module collection
    /// </summary>
    public class ReportDataSourceConfiguration
    {

        /// <summary>
        /// Maps each declared module name to its type string, as given in the add node.
        /// </summary>
        Hashtable _controlHash = new Hashtable();
        /// <summary>
        /// Maps a portal connection string to the wrapper that was built for it.
        /// </summary>
        Hashtable _modulesHash = new Hashtable();

        public ReportDataSourceConfiguration()
        {
        }

        public void Add(string name, string type)
        {
            // Hashtable.Add throws when the name is already present, so adding the same name twice
            // with no remove in between fails.
            _controlHash.Add(name, type);
        }

        public void Remove(string name)
        {
            // The name is removed from the declarations and also from every wrapper already built,
            // so cached portals stop using it.
            _controlHash.Remove(name);
            foreach (IbnPortalModulesWrapper w in _modulesHash.Values)
                w.Remove(name);
        }

        public void Clear()
        {
            _controlHash.Clear();
            // Dropping the cached wrappers makes the next request for each portal build a new one
            // from the current declarations.
            _modulesHash.Clear();
        }
        /// <summary>
        /// Get user specific entry point modules collection
        /// </summary>
        /// <param name="parameters"></param>
        private IbnPortalModulesWrapper GetEntryPointModules(NameValueCollection parameters)
        {
            string portalConnectionString = parameters["PortalConnectionString"];
            IbnPortalModulesWrapper mWrapper = (IbnPortalModulesWrapper)_modulesHash[portalConnectionString];
            if (mWrapper == null)
            {
                // When no wrapper exists for this key, a new one is built from the declared
                // modules and the caller's parameters, and kept for the next calls.
                mWrapper = new IbnPortalModulesWrapper();
                // The wrapper copies the declarations as they are now; a later Add changes only
                // _controlHash and does not reach wrappers that are already cached.
                mWrapper.Init(_controlHash, parameters);
                _modulesHash[portalConnectionString] = mWrapper;
            }
            return mWrapper;
        }
        /// <summary>
        /// Get entry points that user allow access to
        /// </summary>
        public string[] GetEntryPoints(NameValueCollection parameters)
        {
            IbnPortalModulesWrapper wrapper = GetEntryPointModules(parameters);
            return wrapper.GetEntryPoints();
        }

        public DataSet GetDataSet(string entryPoint, DataSetBuilderParams dsparams, NameValueCollection parameters)
        {
            IbnPortalModulesWrapper wrapper = GetEntryPointModules(parameters);
            return wrapper.GetDataSet(entryPoint, dsparams, parameters);
        }

        public DataTableInfo GetRootTableInfo(string entryPoint, NameValueCollection parameters)
        {
            IbnPortalModulesWrapper wrapper = GetEntryPointModules(parameters);
            return wrapper.GetRootTableInfo(entryPoint);
        }
    }
    /// <summary>
    /// Summary description for ReportDataSourceConfigurationHandle.
    /// </summary>
    public class ReportDataSourceConfigurationHandle : IConfigurationSectionHandler
    {
        public ReportDataSourceConfigurationHandle()
        {
        }

        #region IConfigurationSectionHandler Members

        /// <summary>
        /// Child nodes are handled in document order, so a clear node placed after some adds
        /// discards them, while any node that is not add, remove or clear is skipped. If an add or
        /// remove node lacks its name or type attribute, the indexer returns null and reading Value
        /// throws.
        /// </summary>
        public object Create(object parent, object configContext, XmlNode section)
        {
            ReportDataSourceConfiguration config = new ReportDataSourceConfiguration();
            foreach (XmlNode node in section.ChildNodes)
            {
                if (node.Name == "add")
                    config.Add(node.Attributes["name"].Value, node.Attributes["type"].Value);
                else if (node.Name == "remove")
                    config.Remove(node.Attributes["name"].Value);
                else if (node.Name == "clear")
                    config.Clear();
            }
            return config;
        }
        #endregion
    }
}
