// Stand-in for Mediachase.MetaDataPlus.Common.SqlHelper (a SQL Server data helper): the members that
// part 006 calls, handing each command to MariaDB through MySqlConnector in sql_mode 'MSSQL'.
using System;
using System.Data;
using System.Data.SqlClient;
using MySqlConnector;

namespace Mediachase.MetaDataPlus.Common
{
	/// <summary>
	/// Runs a command on a new connection and copies output values back into the SqlParameters.
	/// </summary>
	public class SqlHelper
	{
		private SqlHelper()
		{
		}

		/// <summary>
		/// The reader closes its connection when it is closed.
		/// </summary>
		public static IDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			MySqlCommand command = CreateCommand(connectionString, commandType, commandText, commandParameters);
			try
			{
				return command.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				command.Connection.Close();
				throw;
			}
		}

		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (MySqlCommand command = CreateCommand(connectionString, commandType, commandText, commandParameters))
			using (command.Connection)
			{
				int result = command.ExecuteNonQuery();
				CopyOutputValues(command, commandParameters);
				return result;
			}
		}

		public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (MySqlCommand command = CreateCommand(connectionString, commandType, commandText, commandParameters))
			using (command.Connection)
			{
				object result = command.ExecuteScalar();
				CopyOutputValues(command, commandParameters);
				return result;
			}
		}

		#region Implementation
		/// <summary>
		/// Opens a connection in sql_mode 'MSSQL', so [bracket] identifiers are accepted.
		/// </summary>
		internal static MySqlConnection Open(string connectionString)
		{
			MySqlConnection connection = new MySqlConnection(connectionString);
			connection.Open();
			using (MySqlCommand mode = new MySqlCommand("SET SESSION sql_mode = 'MSSQL'", connection))
				mode.ExecuteNonQuery();
			return connection;
		}

		internal static MySqlCommand CreateCommand(string connectionString, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			MySqlCommand command = new MySqlCommand(commandText, Open(connectionString));
			command.CommandType = commandType;
			if (commandParameters != null)
			{
				foreach (SqlParameter p in commandParameters)
				{
					MySqlParameter mp = new MySqlParameter(p.ParameterName, p.Value ?? DBNull.Value);
					mp.Direction = p.Direction;
					command.Parameters.Add(mp);
				}
			}
			return command;
		}

		/// <summary>
		/// Output values come back as the parameter's own type, for example an Int for SqlDbType.Int.
		/// </summary>
		internal static void CopyOutputValues(MySqlCommand command, SqlParameter[] commandParameters)
		{
			if (commandParameters == null)
				return;
			foreach (SqlParameter p in commandParameters)
			{
				if (p.Direction == ParameterDirection.Input)
					continue;
				object value = command.Parameters[p.ParameterName].Value;
				p.Value = (value == null || value == DBNull.Value) ? DBNull.Value : Convert.ChangeType(value, p.DbType == DbType.Int32 ? typeof(int) : value.GetType());
			}
		}
		#endregion
	}
}
