/*
 * Every public method builds its SqlCommand through PrepareCommand, which binds the text, command
 * type, optional transaction and parameters. The command then either fills a DataSet through a
 * SqlDataAdapter or runs ExecuteNonQuery and returns the affected row count.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
	public class SqlHelper
	{
		static SqlCommand PrepareCommand(SqlConnection cn, SqlTransaction tran, CommandType commandType,
			string commandText, SqlParameter[] commandParameters)
		{
			// A null transaction leaves the command outside any transaction; the transaction
			// overload takes its connection from tran so the two always match.
			SqlCommand cmd = new SqlCommand(commandText, cn, tran);
			cmd.CommandType = commandType;
			cmd.Parameters.AddRange(commandParameters);
			return cmd;
		}

		/// <summary>
		/// Output parameters hold their values when this returns.
		/// </summary>
		public static DataSet ExecuteDataset(SqlConnection cn, CommandType commandType, string commandText,
			params SqlParameter[] commandParameters)
		{
			DataSet ds = new DataSet();
			using (SqlCommand cmd = PrepareCommand(cn, null, commandType, commandText, commandParameters))
			{
				// Fill opens a closed connection and closes it afterwards, while both
				// ExecuteNonQuery overloads need the connection already open.
				new SqlDataAdapter(cmd).Fill(ds);
			}
			return ds;
		}

		public static int ExecuteNonQuery(SqlTransaction tran, CommandType commandType, string commandText,
			params SqlParameter[] commandParameters)
		{
			using (SqlCommand cmd = PrepareCommand(tran.Connection, tran, commandType, commandText, commandParameters))
			{
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Runs the stored procedure with the given values, each one a named SqlParameter.
		/// </summary>
		public static int ExecuteNonQuery(SqlConnection cn, string spName, params object[] parameterValues)
		{
			// Each value must already be a SqlParameter; any other type throws
			// InvalidCastException before a command exists.
			SqlParameter[] commandParameters = Array.ConvertAll(parameterValues, value => (SqlParameter)value);
			using (SqlCommand cmd = PrepareCommand(cn, null, CommandType.StoredProcedure, spName, commandParameters))
			{
				return cmd.ExecuteNonQuery();
			}
		}
	}
}
