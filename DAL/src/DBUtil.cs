/*
 * Static ADO.NET helpers: one opens a connection from the configured connection string, the others
 * build typed SqlParameter objects for commands.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
	public class DBUtil
	{
		/// <summary>
		/// Returns an opened connection to the database named "ShoutoutWall" in the application's
		/// config file.
		/// </summary>
		public static SqlConnection GetSqlConnection()
		{
			// If the config has no "ShoutoutWall" entry, the indexer returns null and this line
			// throws.
			SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings["ShoutoutWall"].ConnectionString);
			// The connection comes back already open, so the caller owns it and must close or
			// dispose it.
			cn.Open();
			return cn;
		}

		public static SqlParameter PrepareParameter(string name, SqlDbType type, object value)
		{
			// Shorthand for the common case of an input parameter.
			return PrepareParameter(name, type, ParameterDirection.Input, value);
		}

		public static SqlParameter PrepareParameter(string name, SqlDbType type, ParameterDirection direction, object value)
		{
			SqlParameter param = new SqlParameter(name, type);
			param.Direction = direction;
			param.Value = value;
			return param;
		}
	}
}
