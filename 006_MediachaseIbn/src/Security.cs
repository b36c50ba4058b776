/*
 * Authenticates a login through stored procedures and loads a small user record with its time zone
 * and language. SetPortalConnection must run first on the current thread: it fills the
 * thread-static connection string and database name that DBUser reads through
 * Security.PortalConnection, and before that call both properties return an empty string. GetUser
 * checks the password with UserLogin, which turns negative result codes into exceptions, then
 * loads the user by id and then loads that user's preferences.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Security.Cryptography;
using System.Configuration;

namespace Mediachase.Ibn
{
    /// <summary>
    /// Each method runs a stored procedure on the current thread's portal connection. The caller
    /// owns any reader that is returned and must dispose of it, as UserLight.Load does with using.
    /// </summary>
    public class DBUser
    {
        public static IDataReader GetUserInfoByLogin(string Login)
        {
            return Mediachase.MetaDataPlus.Common.SqlHelper.ExecuteReader(Security.PortalConnection, CommandType.StoredProcedure, "UserGetInfoByLogin", new SqlParameter("@Login", Login));
            
        }
        public static IDataReader GetUserPreferences(int UserId)
        {
            return Mediachase.MetaDataPlus.Common.SqlHelper.ExecuteReader(Security.PortalConnection, CommandType.StoredProcedure, "UserPreferencesGet", new SqlParameter("@UserId", UserId));
        }
        public static int GetTimeZoneByBias(int Bias)
        {
            // The procedure returns its result through the @retVal output parameter, which is read
            // after the call; if that parameter comes back as DBNull, the cast to int throws.
            SqlParameter retValParam = new SqlParameter("@retVal", SqlDbType.Int);
            retValParam.Direction = ParameterDirection.Output;

            Mediachase.MetaDataPlus.Common.SqlHelper.ExecuteNonQuery(Security.PortalConnection, CommandType.StoredProcedure, "TimeZoneGetByBias", new SqlParameter("@Bias", Bias), retValParam);
			return (int)retValParam.Value;
        }
        /// <summary>
        /// The value returned is either a user id or a negative code, and Security.UserLogin
        /// interprets it.
        /// </summary>
        public static int UserLogin(string Login, string Password)
        {
            SqlParameter retValParam = new SqlParameter("@retVal", SqlDbType.Int);
            retValParam.Direction = ParameterDirection.Output;

            Mediachase.MetaDataPlus.Common.SqlHelper.ExecuteNonQuery(Security.PortalConnection, CommandType.StoredProcedure, "UserLogin", new SqlParameter("@Login", Login), new SqlParameter("@Password", Password), retValParam);
			return (int)retValParam.Value;
        }
        public static IDataReader GetUserInfo(int UserId)
        {
            return Mediachase.MetaDataPlus.Common.SqlHelper.ExecuteReader(Security.PortalConnection, CommandType.StoredProcedure, "UserGet", new SqlParameter("@PrincipalId", UserId));
        }
    }
    /// <summary>
    /// The fields are public so that Load can fill them, and the properties give read-only access
    /// to three of them.
    /// </summary>
    public class UserLight
    {
        public int m_UserID;
        public int m_TimeZoneId;
        public int m_LanguageId;
        public string m_Login;

        public int TimeZoneId
        {
            get { return m_TimeZoneId; }
        }
        public int LanguageId
        {
            get { return m_LanguageId; }
        }
        public string Login
        {
            get { return m_Login; }
        }

        public static UserLight Load(string Login)
        {
            using (IDataReader reader = DBUser.GetUserInfoByLogin(Login))
            {
                return UserLight.Load(reader);
            }
        }
        public static UserLight Load(int UserId)
        {
            using (IDataReader reader = DBUser.GetUserInfo(UserId))
            {
                return UserLight.Load(reader);
            }
        }
        /// <summary>
        /// For example, a result of -5 or 0 becomes 0, and a result of 3 stays 3.
        /// </summary>
        public static int GetTimeZoneByBias(int Bias)
        {
            int retVal = DBUser.GetTimeZoneByBias(Bias);
           if (retVal<=0) retVal = 0;//set timezone id to default
            return retVal;
        }
        public static UserLight Load(IDataReader reader)
        {
            UserLight userInfo = null;
            // If the reader has no row, the method returns null, and the service's Authenticate
            // method then reports that as a failed authentication.
            if (reader.Read())
            {
                userInfo = new UserLight();
                userInfo.m_UserID = (int)reader["UserId"];
                userInfo.m_Login = reader["Login"].ToString();
                // Only the first row is read, and the user reader is closed here before the
                // preferences query runs; the caller's using block still disposes of it
                // afterwards.
                reader.Close();
                using (IDataReader presReader = DBUser.GetUserPreferences(userInfo.m_UserID))
                {
                    // Without a preferences row, LanguageId stays 0 and the time zone comes from
                    // this machine's UTC offset, negated and in whole hours only: an offset of +3
                    // passes -3, and +5:30 passes -5 because Hours drops the minutes.
                    if (presReader.Read())
                    {
                        userInfo.m_TimeZoneId = (int)presReader["TimeZoneId"];
                        userInfo.m_LanguageId = (int)presReader["LanguageId"];
                    }
                    else
                    {
                        //setup timezone by user machine timezone
                        userInfo.m_TimeZoneId = UserLight.GetTimeZoneByBias(-System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours);
                    }
                }
            }            
            return userInfo;
        }
    }

    public class Security
    {
        public static string PortalConnection
        {
            get { return _portalConnection ?? string.Empty; }
        }
        public static string MainDB
        {
            get { return _mainDBName ?? string.Empty; }
        }
        public static UserLight GetUser(string login, string password)
        {
            if (login.IndexOf("@") >= 0)
            {
                // For example, "abc@host" becomes "abc"; only the part before the first @ is sent
                // to the database.
                login = login.Substring(0,login.IndexOf("@"));
            }
            // UserLogin throws on the known failure codes, so the value that reaches Load is
            // treated as an id; Load returns null when UserGet finds no row.
            int userId = Security.UserLogin(login, password);
            return UserLight.Load(userId);

        }
        public static int UserLogin(string login, string password)
        {
            if (login.IndexOf("@") >= 0)
            {
                login = login.Substring(0,login.IndexOf("@"));
            }
            int result = DBUser.UserLogin(login, password);
            // Only -1 to -4 throw; 0, values below -4 and positive values are all returned as the
            // user id.
            switch (result)
            {
                case -1:// Account not exists :
                    throw new Exception("Invalid Account");
                case -2:// Password Incorrect
                    throw new Exception("Invalid Password");
                case -3:// Account not enabled
                    throw new Exception("Not Active Account");
				case -4:// External or Pending Account
                    throw new Exception("External Or Pending Account");
            }
            //result is userid
            return result;
        }
        /// <summary>
        /// Both keys are lower case so they can match the lower-cased copy of the connection
        /// string.
        /// </summary>
        const string sInitialCatalog = "initial catalog=";
        const string sDatabase = "database=";
        public static void SetPortalConnection(string domain)
        {
            string portalConnectionString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];

            string upperCaseString = portalConnectionString.ToLower();
            //Define portal DBMS for ADO.NET Client
            string catalog = sInitialCatalog;
            // "initial catalog=" is tried first and "database=" second; spaces around the equals
            // sign are not matched.
            int index = upperCaseString.IndexOf(catalog);
            if (index < 0)
            {
                catalog = sDatabase;
                index = upperCaseString.IndexOf(catalog);
            }

            //throw new exception if connection string didn't not include catalog setting
            if (index < 0)
            {
                throw new Exception("Invalid connection string.");
            }

            // Positions found in the lower-cased copy are used to cut the original string, so the
            // name keeps its case: "server=s;Initial Catalog=Main;uid=u" gives "Main", and with no
            // ';' after it the name runs to the end of the string.
            int beginIndex = index + catalog.Length;
            int endIndex = upperCaseString.IndexOf(';', beginIndex);
            if (endIndex < 0) endIndex = upperCaseString.Length;
            _mainDBName = portalConnectionString.Substring(beginIndex, endIndex - beginIndex);

            //define and set secury connection string
            string securityConnectionString = portalConnectionString;
            // The lookup runs on the configured connection string and uses the request's host name
            // as the domain.
            string sql = "SELECT db_name FROM COMPANIES WHERE domain=@domain";
            //Get db name correspongind to domain name
            string objConnectionString = (string)Mediachase.MetaDataPlus.Common.SqlHelper.ExecuteScalar(securityConnectionString, CommandType.Text, sql, new SqlParameter("@domain", domain));
            // ExecuteScalar gives null when no row matches, while a DBNull db_name would make the
            // cast above throw instead.
            if (objConnectionString == null)
            {
                throw new Exception("Unknown domain.");
            }
            // Only the catalog value is replaced: with db_name "Co1", "...Initial
            // Catalog=Main;uid=u" becomes "...Initial Catalog=Co1;uid=u", while MainDB still holds
            // "Main".
            _portalConnection = portalConnectionString.Substring(0,beginIndex) + objConnectionString + portalConnectionString.Substring(endIndex);
        }
        /// <summary>
        /// Each thread keeps its own copy, so a request thread that has not called
        /// SetPortalConnection sees an empty string from both properties.
        /// </summary>
        [ThreadStatic]
        static string _portalConnection;
        [ThreadStatic]
        static string _mainDBName;
    }
}
