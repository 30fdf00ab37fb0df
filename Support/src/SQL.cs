/*
 * Runs a single SQL statement through SqlClient without reading results and reports whether
 * execution succeeded.
 */
using System.Data.SqlClient;

namespace Support
{
	/// <summary>
	/// SQL Commands
	/// </summary>
	public class SQL
	{
		/// <summary>
		/// Execute the specified SQL-query
		/// </summary>
		public static bool ExecuteQuery(string DatabaseConnectionString, string SQL)
		{
			SqlConnection SQLConnect = new SqlConnection ( DatabaseConnectionString );
			// Opening sits outside the try, so a bad connection string or unreachable server
			// throws instead of returning false.
			SQLConnect.Open();
			SqlCommand Command = new SqlCommand ( SQL, SQLConnect );

			bool Result = true;
			try
			{
				Command.ExecuteNonQuery();
			}
			catch
			{
				Result = false;
			}
			finally
			{
				Command.Dispose();
				SQLConnect.Close();
				SQLConnect.Dispose();
			}
			return Result;
		}

	}
}
