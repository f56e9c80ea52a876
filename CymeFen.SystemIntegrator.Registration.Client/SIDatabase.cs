using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace CymeFen.SystemIntegrator.Registration.Client
{
	/// <summary>
	/// Opens the users database (CymeFenUsers50) through the connection string the server
	/// configuration wizard writes under the console's LicenseConn name; the stand-in on this
	/// machine when the running program's config has none.
	/// </summary>
	internal static class SIDatabase
	{
		internal const string LicenseConn = "Registration.Properties.Settings.CymeFenUsers50ConnectionString";
		internal const string DefaultConnection = "Data Source=localhost;Initial Catalog=CymeFenUsers50;Persist Security Info=True;User ID=CymeFenData;Password=CymeFen55";

		internal static SqlConnection Open()
		{
			ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[LicenseConn];
			SqlConnection cnn = new SqlConnection(cs != null ? cs.ConnectionString : DefaultConnection);
			cnn.Open();
			return cnn;
		}

		/// <summary>A command on the connection, with @p0, @p1 ... bound to the values.</summary>
		internal static SqlCommand Command(SqlConnection cnn, string sql, params object[] values)
		{
			SqlCommand cmd = new SqlCommand(sql, cnn);
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, values[i] ?? System.DBNull.Value);
			return cmd;
		}

		internal static DataTable Query(string sql, params object[] values)
		{
			using (SqlConnection cnn = Open())
			using (SqlCommand cmd = Command(cnn, sql, values))
			{
				DataTable t = new DataTable();
				new SqlDataAdapter(cmd).Fill(t);
				return t;
			}
		}

		internal static int Execute(string sql, params object[] values)
		{
			using (SqlConnection cnn = Open())
			using (SqlCommand cmd = Command(cnn, sql, values))
				return cmd.ExecuteNonQuery();
		}
	}
}
