// Stand-in for Mediachase.Database.DBHelper (a SQL Server data helper): the members that parts 004
// and 005 call, handing the given SQL to MariaDB through MySqlConnector in sql_mode 'MSSQL'.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Mediachase.MetaDataPlus.Common;
using MySqlConnector;

namespace Mediachase.Database
{
	/// <summary>
	/// Runs SQL on one database. Each call opens its own connection.
	/// </summary>
	public class DBHelper
	{
		private string _connectionString;

		/// <summary>
		/// SQL Server's way to read the new identity after an INSERT.
		/// </summary>
		private static Regex _reIdentity = new Regex(@"\s*SELECT\s+@retval\s*=\s*@@IDENTITY\s*$", RegexOptions.IgnoreCase);

		/// <summary>
		/// SQL Server's text join: a quoted text, + and a name or a call such as LTRIM(STR(I.Id)).
		/// MariaDB adds numbers there, so it becomes CONCAT.
		/// </summary>
		private static Regex _reTextJoin = new Regex(@"(?<text>'(?:[^']|'')*')\s*\+\s*(?<expr>\w+(?:\.\w+)*(?:\((?>[^()]+|\((?<d>)|\)(?<-d>))*(?(d)(?!))\))?)");

		public DBHelper(string connectionString)
		{
			_connectionString = connectionString;
		}

		public string ConnectionString
		{
			get { return _connectionString; }
		}

		/// <summary>
		/// Makes a parameter.
		/// </summary>
		public static SqlParameter MP(string name, SqlDbType type, object value)
		{
			SqlParameter p = new SqlParameter(name, type);
			p.Value = value;
			return p;
		}

		public static SqlParameter MP(string name, SqlDbType type, int size, object value)
		{
			SqlParameter p = MP(name, type, value);
			p.Size = size;
			return p;
		}

		/// <summary>
		/// The reader closes its connection when it is closed.
		/// </summary>
		public IDataReader RunTextDataReader(string sql, params SqlParameter[] parameters)
		{
			return SqlHelper.ExecuteReader(_connectionString, CommandType.Text, Concat(sql), parameters);
		}

		/// <summary>
		/// Returns the number of rows affected.
		/// </summary>
		public int RunText(string sql, params SqlParameter[] parameters)
		{
			return SqlHelper.ExecuteNonQuery(_connectionString, CommandType.Text, Concat(sql), parameters);
		}

		/// <summary>
		/// Returns @retval: the new identity where the SQL ends with "SELECT @retval = @@IDENTITY",
		/// else the first column of the first row, or 0 when there is none.
		/// </summary>
		public int RunTextInteger(string sql, params SqlParameter[] parameters)
		{
			sql = _reIdentity.Replace(Concat(sql), "; SELECT LAST_INSERT_ID()");
			object result = SqlHelper.ExecuteScalar(_connectionString, CommandType.Text, sql, parameters);
			return (result == null || result == DBNull.Value) ? 0 : Convert.ToInt32(result);
		}

		/// <summary>
		/// Gives the SQL's text joins their SQL Server meaning.
		/// </summary>
		private static string Concat(string sql)
		{
			return _reTextJoin.Replace(sql, "CONCAT(${text}, ${expr})");
		}

		/// <summary>
		/// Runs a procedure and returns the integer it gives back in its OUT parameter retval, as a
		/// SQL Server procedure returns it.
		/// </summary>
		public int RunSPInteger(string procedure, params SqlParameter[] parameters)
		{
			SqlParameter retVal = new SqlParameter("@retval", SqlDbType.Int);
			retVal.Direction = ParameterDirection.Output;
			SqlParameter[] all = new SqlParameter[parameters.Length + 1];
			parameters.CopyTo(all, 0);
			all[parameters.Length] = retVal;
			SqlHelper.ExecuteNonQuery(_connectionString, CommandType.StoredProcedure, procedure, all);
			return (int)retVal.Value;
		}
	}
}
