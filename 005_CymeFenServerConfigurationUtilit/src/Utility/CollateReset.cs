using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CymeFen.Utility
{
	/// <summary>
	/// The message of a collation reset's progress or error.
	/// </summary>
	public class CollateResetProgressEventArgs : EventArgs
	{
		public CollateResetProgressEventArgs(string message)
		{
			Message = message;
		}

		/// <summary>The message.</summary>
		public string Message { get; private set; }
	}

	/// <summary>
	/// The collation reset utility: gives the text columns of the server's SI databases the
	/// collation of their database.
	/// </summary>
	public class CollateReset
	{
		public delegate void ProgressMessageHandler(object sender, CollateResetProgressEventArgs e);
		public delegate void ProgressErrorMessageHandler(object sender, CollateResetProgressEventArgs e);

		/// <summary>Reports each database and column in turn.</summary>
		public event ProgressMessageHandler ProgressMessage;
		/// <summary>Reports a column that could not be reset.</summary>
		public event ProgressErrorMessageHandler ProgressError;

		private static readonly string[] Databases = { "CymeFenUsers50", "CymeFenProjects50", "CymeFenProducts50" };

		/// <summary>
		/// Resets the columns whose collation differs from their database's.
		/// </summary>
		/// <param name="server">The database server and instance.</param>
		/// <param name="user">The user name, for SQL Server authentication.</param>
		/// <param name="password">The password, for SQL Server authentication.</param>
		/// <param name="windowsAuthentication">True to connect with Windows authentication.</param>
		/// <param name="reportOnly">True to only report the columns.</param>
		public void Execute(string server, string user, string password, bool windowsAuthentication, bool reportOnly)
		{
			SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
			b.DataSource = server;
			b.IntegratedSecurity = windowsAuthentication;
			if (!windowsAuthentication)
			{
				b.UserID = user ?? string.Empty;
				b.Password = password ?? string.Empty;
			}
			foreach (string db in Databases)
			{
				b.InitialCatalog = "master";
				string collation;
				using (SqlConnection cnn = new SqlConnection(b.ConnectionString))
				{
					cnn.Open();
					SqlCommand cmd = new SqlCommand("SELECT CONVERT(nvarchar(128), DATABASEPROPERTYEX(@name, 'Collation'))", cnn);
					cmd.Parameters.AddWithValue("@name", db);
					collation = cmd.ExecuteScalar() as string;
				}
				if (collation == null)
					continue;
				progress(false, "Checking the collation of database {0} ({1}).", db, collation);
				b.InitialCatalog = db;
				try
				{
					reset(b.ConnectionString, db, collation, reportOnly);
				}
				catch (SqlException ex)
				{
					progress(true, "Database {0} could not be checked: {1}", db, ex.Message);
				}
			}
		}

		private void reset(string connectionString, string db, string collation, bool reportOnly)
		{
			using (SqlConnection cnn = new SqlConnection(connectionString))
			{
				cnn.Open();
				List<string> alters = new List<string>();
				SqlCommand cmd = new SqlCommand(
					"SELECT c.TABLE_SCHEMA, c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE, c.CHARACTER_MAXIMUM_LENGTH, c.IS_NULLABLE, c.COLLATION_NAME " +
					"FROM INFORMATION_SCHEMA.COLUMNS c JOIN INFORMATION_SCHEMA.TABLES t ON t.TABLE_SCHEMA = c.TABLE_SCHEMA AND t.TABLE_NAME = c.TABLE_NAME " +
					"WHERE t.TABLE_TYPE = 'BASE TABLE' AND c.COLLATION_NAME <> @collation", cnn);
				cmd.Parameters.AddWithValue("@collation", collation);
				using (SqlDataReader r = cmd.ExecuteReader())
					while (r.Read())
					{
						progress(false, "Column {0}.{1}.{2} has collation {3}.", db, r.GetString(1), r.GetString(2), r.GetString(6));
						string length = r.IsDBNull(4) ? string.Empty : r.GetInt32(4) < 0 ? "(max)" : "(" + r.GetInt32(4) + ")";
						alters.Add(string.Format("ALTER TABLE [{0}].[{1}] ALTER COLUMN [{2}] {3}{4} COLLATE {5} {6}",
							r.GetString(0), r.GetString(1), r.GetString(2), r.GetString(3), length, collation, r.GetString(5) == "YES" ? "NULL" : "NOT NULL"));
					}
				if (reportOnly)
					return;
				foreach (string alter in alters)
					try
					{
						new SqlCommand(alter, cnn).ExecuteNonQuery();
						progress(false, "{0}", alter);
					}
					catch (SqlException ex)
					{
						progress(true, "{0} failed: {1}", alter, ex.Message);
					}
			}
		}

		private void progress(bool error, string format, params object[] args)
		{
			CollateResetProgressEventArgs e = new CollateResetProgressEventArgs(string.Format(format, args));
			if (error && ProgressError != null)
				ProgressError(this, e);
			else if (!error && ProgressMessage != null)
				ProgressMessage(this, e);
		}
	}
}
