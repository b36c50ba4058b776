 using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Services;
using System.Configuration;

namespace Mediachase.Ibn
{
    /// <summary>
    /// <para>
    /// This webservice can translate call GetEntryPoints or GetDataSet(s) to
    /// <see cref="IDataSetBuilderEntryPointModule"/> entry point modules.
    /// </para>
    /// <para>
    /// <see cref="IDataSetBuilderEntryPointModule"/> modules declared in portal web.config file.
    /// </para>
    /// <para>
    /// Modules are addeded to <see cref="ReportDataSourceConfiguration"/> node in config file.
    /// </para>
    /// <para>
    ///	<code>    
    ///     <![CDATA[<entryPointModules>              ]]>
    ///     <![CDATA[  <clear />                      ]]>
    ///     <![CDATA[  <add name="custom" type="Custom.Entity,Custom.DLL" /> ]]>
    ///	<![CDATA[</entryPointModules> ]]>
    ///	</code>
    /// </para>
    /// </summary>
    public class ReportDataSource : System.Web.Services.WebService
    {
        /// <summary>
        /// Loads the section once for all instances. The field is static and ASMX creates a service
        /// object per request, so the lock keeps concurrent first requests from reading the section
        /// twice.
        /// </summary>
        public ReportDataSource()
        {
            //CODEGEN: This call is required by the ASP.NET Web Services Designer
            InitializeComponent();
            lock (typeof(ReportDataSource))
            {
                if (_config == null)
                {
                    /// Initialize configuration
                    _config = (ReportDataSourceConfiguration)ConfigurationManager.GetSection("entryPointModules");
                }
            }

        }

        #region Component Designer generated code

        //Требуется для конструктора веб-служб ASP.NET
        private IContainer components = null;

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Execute user login
        /// </summary>		
        /// <param name="userName">User login name</param>
        /// <param name="userPassword">User login password</param>        
        private UserLight Authenticate(string userName, string userPassword)
        {
            // Any failure, whether from the domain lookup, a wrong password or an inactive
            // account, leaves as the same message, so a caller cannot tell which step failed.
            try
            {
                ///remember current domain to select portal
                Security.SetPortalConnection(HttpContext.Current.Request.Url.Host);

                ///get user information from database, corresponding to login and password
                UserLight mUser = Security.GetUser(userName, userPassword);
                if (mUser == null)
                {
                    /// UserName and UserPassword don't match
                    throw new Exception("Exception in user authentication");
                }
                return mUser;
            }
            catch
            {
                throw new Exception("Exception in user authentication");
            }
        }

        /// <summary>
        /// Get entry points collection
        /// </summary>        
        /// <returns>
        /// <para>
        /// Array of string.
        /// Entry points corresponding to given user.
        /// </para>
        /// </returns>
        [WebMethod]
        public string[] GetEntryPoints(string login, string password)
        {
            try
            {
                // The returned user is not needed here. The call matters because it selects the
                // company connection that the entry point lookup reads next.
                Authenticate(login, password);
                NameValueCollection cols = new NameValueCollection();
                // The module wrapper is chosen by this key, so each company database gets its own
                // entry point set.
                cols["PortalConnectionString"] = Security.PortalConnection;
                return _config.GetEntryPoints(cols);
            }
            catch(Exception ex)
            {
                throw ex;

            }

        }
        /// <summary>
        /// Get dataset which contains requested information
        /// </summary>		
        /// <param name="login">User login name</param>
        /// <param name="password">User login password</param>
        /// <returns>
        /// Dataset.
        /// </returns>
        [WebMethod]
        public DataSet GetDataSet(string login, string password, string entryPoint, DataSetBuilderParams dsparams)
        {
            // Authentication sets the thread's PortalConnection and MainDB, so they are read only
            // after it returns.
            UserLight uLight = Authenticate(login, password);
            NameValueCollection cols = new NameValueCollection();
            cols["PortalConnectionString"] = Security.PortalConnection;
            // Preferences are passed as text; modules receive every value through the same string
            // collection.
            cols["TimeZoneId"] = uLight.TimeZoneId.ToString();
            cols["LanguageId"] = uLight.LanguageId.ToString();
            cols["MainDB"] = Security.MainDB;
            return _config.GetDataSet(entryPoint, dsparams, cols);
        }

        /// <summary>
        /// Text-based variant of GetDataSet. Filters and depth are parsed from strings, for tools
        /// that cannot build a DataSetBuilderParams object.
        /// </summary>
        [WebMethod]
        public DataSet GetDataSet2(string login, string password, string entryPoint, string filters, string deeps)
        {
            try
            {
                UserLight uLight = Authenticate(login, password);
                NameValueCollection cols = new NameValueCollection();
                cols["PortalConnectionString"] = Security.PortalConnection;
                cols["TimeZoneId"] = uLight.TimeZoneId.ToString();
                cols["LanguageId"] = uLight.LanguageId.ToString();
                cols["MainDB"] = Security.MainDB;
    
                return _config.GetDataSet(entryPoint, CreateDataSetBuilderParams(filters, deeps, entryPoint, cols), cols);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Parses only the filter string. The deeps argument is not read in this overload.
        /// </summary>
        protected DataSetBuilderParams CreateDataSetBuilderParams(string filters, string deeps)
        {
            DataSetBuilderParams retVal = new DataSetBuilderParams();

            // Splits on commas that are outside (...), [...] and '...'. For example, "A=1, B in
            // (1,2), C like 'x,y'" gives three elements. The pattern can also match empty text
            // between commas, so blank results are skipped.
            string reFilter = @"(?<felement>((\x28[^\x29]*\x29)|(\x5B[^\x5D]*\x5D)|(\x27[^\x27]*\x27)|[^,])*)";
            Regex reGetFilters = new Regex(reFilter, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

            foreach (Match m in reGetFilters.Matches(filters))
            {
                string s = m.Groups["felement"].Value.Trim();
                if (s != string.Empty)
                {
                    FilterElement fe = FilterElement.Parse(s);
                    retVal.Filters.Add(fe);
                }
            }

            return retVal;
        }


        /// <summary>
        /// Same filter parsing as above, plus depth parsing. The entry point and parameters are
        /// needed to read the root table layout for the DL forms.
        /// </summary>
        protected DataSetBuilderParams CreateDataSetBuilderParams(string filters, string deeps, string entryPoint, NameValueCollection parameters)
        {
            DataSetBuilderParams retVal = new DataSetBuilderParams();

            string reFilter = @"(?<felement>((\x28[^\x29]*\x29)|(\x5B[^\x5D]*\x5D)|(\x27[^\x27]*\x27)|[^,])*)";
            Regex reGetFilters = new Regex(reFilter, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

            foreach (Match m in reGetFilters.Matches(filters))
            {
                string s = m.Groups["felement"].Value.Trim();
                if (s != string.Empty)
                {
                    FilterElement fe = FilterElement.Parse(s);
                    retVal.Filters.Add(fe);
                }
            }

            // Accepts an optional "deep =" prefix. For example, "deep = DLD2fullinfo" gives
            // "DLD2fullinfo", and "info(Tasks)" passes through unchanged.
            string reDeep = @"(?<deep>deep\x20*=\x20*)?(?<value>.*)";
            string deep = null;
            try
            {
                // A null deeps makes Regex.Match throw. That surfaces as an ArgumentException.
                deep = Regex.Match(deeps, (reDeep)).Groups["value"].Value.Trim();
            }
            catch
            {
                throw new ArgumentException("Invalid argument!", "Deep value");
            }

            // An empty depth adds no Deeps entries at all.
            if (deep != string.Empty)
            {
                //check deep type
                if (deep.ToUpper().StartsWith("DL"))
                {
                    //deep is enumeration
                    DataTableInfo rootInfo = _config.GetRootTableInfo(entryPoint, parameters);
                    // Form is DL or DLD, then a level digit or n, then a mode, case-insensitive.
                    // For example, "DL2info" gives type "DL", level 2 and mode "info".
                    string strDeepType = Regex.Match(deep, @"(?<type>DL[D]?)(?<level>[0-9]|[nN])(?<mode>info|fullinfo|metafield|none)", RegexOptions.IgnoreCase).Groups["type"].Value;
                    string strDeepLevel = Regex.Match(deep, @"(?<type>DL[D]?)(?<level>[0-9]|[nN])(?<mode>info|fullinfo|metafield|none)", RegexOptions.IgnoreCase).Groups["level"].Value;
                    // Level "n" reaches every generation below the root.
                    int intDeepLevel = strDeepLevel.ToUpper() == "N" ? int.MaxValue : int.Parse(strDeepLevel);
                    string strDeepMode = Regex.Match(deep, @"(?<type>DL[D]?)(?<level>[0-9]|[nN])(?<mode>info|fullinfo|metafield|none)", RegexOptions.IgnoreCase).Groups["mode"].Value;
                    // DL applies one mode to the root and to every descendant down to the given
                    // level.
                    if (strDeepType.ToUpper() == "DL")
                    {
                        //procces recursive
                        ApplyDeepRecursive(strDeepMode, intDeepLevel, rootInfo, retVal);
                    }
                    else
                    {
                        //process linear
                        DeepElement de = new DeepElement(rootInfo.TableName, (DeepLevel)Enum.Parse(typeof(DeepLevel), strDeepMode, true));
                        // With DLD the root's mode is stepped down one per generation, so None at
                        // the root leaves nothing to step down.
                        if (de.Level == DeepLevel.None)
                        {
                            throw new ArgumentException("Invalid argument!", "Deep value");
                        }

                        retVal.Deeps.Add(de);

                        // Works because DeepLevel values are numeric. For example, FullInfo (2)
                        // minus 1 gives "Info" for the children, and Info (1) gives "None".
                        string newDeepMode = Enum.GetName(typeof(DeepLevel), ((int)de.Level) - 1);

                        //apply deep mode for childs
                        if (intDeepLevel != 0)
                        {
                            //recursive call deep settings for all child tables.
                            foreach (DataTableInfo childInfo in rootInfo.ChildTables)
                            {
                                ApplyDeepRecursive(newDeepMode, intDeepLevel - 1, childInfo, retVal);
                            }
                        }
                    }
                }
                else
                {
                    // Table list form, for example "info(Tasks, Users);fullinfo(Projects)". Each
                    // name inside the parentheses gets that group's mode.
                    Regex reDeepTable = new Regex(@"(?<mode>info|fullinfo|metafield|none)\((?<value>[\x20\w,]*)\);?", RegexOptions.IgnoreCase);
                    foreach (Match m in reDeepTable.Matches(deep))
                    {
                        string mode = m.Groups["mode"].Value;
                        string tables = m.Groups["value"].Value;
                        string separator = ",";
                        string[] tableNames = tables.Split(separator.ToCharArray());
                        foreach (string tableName in tableNames)
                            retVal.Deeps.Add(new DeepElement(tableName.Trim(), (DeepLevel)Enum.Parse(typeof(DeepLevel), mode, true)));
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds dti and, while level is above 0, its children with level minus 1. Level 0 adds only
        /// dti itself, and level 2 covers the table plus two generations below it.
        /// </summary>
        public void ApplyDeepRecursive(string mode, int level, DataTableInfo dti, DataSetBuilderParams retVal)
        {
            retVal.Deeps.Add(new DeepElement(dti.TableName, (DeepLevel)Enum.Parse(typeof(DeepLevel), mode, true)));
            if (level == 0) return;
            foreach (DataTableInfo dti2 in dti.ChildTables)
            {
                this.ApplyDeepRecursive(mode, level - 1, dti2, retVal);
            }
        }

        private static ReportDataSourceConfiguration _config = null;
    }
}
