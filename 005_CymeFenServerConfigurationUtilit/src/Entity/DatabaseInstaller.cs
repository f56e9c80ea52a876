using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

using CymeFen.Server.ConfigurationUtility.Properties;

namespace CymeFen.Server.ConfigurationUtility.Entity
{
	/// <summary>
	/// The database server the wizard installs to, and the schema scripts it deploys there.
	/// </summary>
	public class DatabaseInstaller
	{
		/// <summary>The collation the databases are made for.</summary>
		public const string ExpectedCollation = "SQL_Latin1_General_CP1_CI_AS";

		public DatabaseInstaller()
		{
			Instance = string.Empty;
			UserName = Settings.Default.DBUser;
			Password = Settings.Default.DBPwd;
			SchemaNameUsers = Settings.Default.UsersSchema;
			SchemaNameProjects = Settings.Default.ProjectSchema;
			SchemaNameProducts = Settings.Default.ProductSchema;
		}

		/// <summary>The database server machine (with <c>,port</c> when not the default).</summary>
		public string Server { get; set; }
		/// <summary>The instance name; empty for the default instance.</summary>
		public string Instance { get; set; }
		/// <summary>The user name for SQL Server authentication.</summary>
		public string UserName { get; set; }
		/// <summary>The password for SQL Server authentication.</summary>
		public string Password { get; set; }
		/// <summary>True to connect with Windows authentication.</summary>
		public bool UseWinAuthentication { get; set; }
		/// <summary>The users database's script; empty skips it.</summary>
		public string UsersDbScriptFilename { get; set; }
		/// <summary>The projects database's script; empty skips it.</summary>
		public string ProjectsDbScriptFilename { get; set; }
		/// <summary>The products database's script; empty skips it.</summary>
		public string ProductsDbScriptFilename { get; set; }
		/// <summary>The users database's name.</summary>
		public string SchemaNameUsers { get; set; }
		/// <summary>The projects database's name.</summary>
		public string SchemaNameProjects { get; set; }
		/// <summary>The products database's name.</summary>
		public string SchemaNameProducts { get; set; }

		/// <summary>The server and instance, as <c>server\instance</c>.</summary>
		public string ServerAndInstance
		{
			get { return string.IsNullOrEmpty(Instance) ? Server : Server + "\\" + Instance; }
		}

		/// <summary>
		/// Tells whether the database server is this machine.
		/// </summary>
		public bool IsSQLServerLocal()
		{
			string host = Server.Split(',')[0];
			foreach (string name in new string[] { ".", "(local)", "localhost", Environment.MachineName })
				if (string.Equals(host, name, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		/// <summary>
		/// Tells whether each of the databases that exist has the expected collation.
		/// </summary>
		public bool UsesExpectedDbCollation()
		{
			using (SqlConnection cnn = new SqlConnection(BuildConnectionString("master")))
			{
				cnn.Open();
				foreach (string schema in new string[] { SchemaNameUsers, SchemaNameProjects, SchemaNameProducts })
				{
					SqlCommand cmd = new SqlCommand("SELECT CONVERT(nvarchar(128), DATABASEPROPERTYEX(@name, 'Collation'))", cnn);
					cmd.Parameters.AddWithValue("@name", schema);
					object collation = cmd.ExecuteScalar();
					if (collation is string && !ExpectedCollation.Equals(collation))
					{
						Trace.TraceWarning("Database {0} has collation {1}.", schema, collation);
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Drops the databases that exist.
		/// </summary>
		/// <returns>False when they could not be dropped (the error is logged).</returns>
		public bool DropExistingDatabases()
		{
			try
			{
				using (SqlConnection cnn = new SqlConnection(BuildConnectionString("master")))
				{
					cnn.Open();
					SqlConnection.ClearAllPools();
					foreach (string schema in new string[] { SchemaNameUsers, SchemaNameProjects, SchemaNameProducts })
						if (exists(cnn, schema))
						{
							Trace.TraceInformation("Dropping database {0}.", schema);
							new SqlCommand("DROP DATABASE [" + schema + "]", cnn).ExecuteNonQuery();
						}
				}
				return true;
			}
			catch (Exception ex)
			{
				Trace.TraceError("Dropping the databases failed: {0}", ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Builds the connection string of a database.
		/// </summary>
		/// <param name="schema">The database.</param>
		public string BuildConnectionString(string schema)
		{
			return BuildConnectionString(schema, UseWinAuthentication);
		}

		/// <summary>
		/// Builds the connection string of a database.
		/// </summary>
		/// <param name="schema">The database.</param>
		/// <param name="useWinAuthentication">True for Windows authentication, false for the user name and password.</param>
		public string BuildConnectionString(string schema, bool useWinAuthentication)
		{
			SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
			b.DataSource = ServerAndInstance;
			b.InitialCatalog = schema;
			b.PersistSecurityInfo = true;
			if (useWinAuthentication)
			{
				b.IntegratedSecurity = true;
			}
			else
			{
				b.UserID = UserName ?? string.Empty;
				b.Password = Password ?? string.Empty;
			}
			return b.ConnectionString;
		}

		/// <summary>
		/// Creates each database that is missing and runs its script in it, batch by batch.
		/// </summary>
		/// <returns>True; a failing statement throws.</returns>
		public bool Deploy()
		{
			deploy(UsersDbScriptFilename, SchemaNameUsers);
			deploy(ProjectsDbScriptFilename, SchemaNameProjects);
			deploy(ProductsDbScriptFilename, SchemaNameProducts);
			return true;
		}

		private void deploy(string script, string schema)
		{
			if (string.IsNullOrEmpty(script))
				return;
			Trace.TraceInformation("Running {0} in database {1}.", script, schema);
			using (SqlConnection cnn = new SqlConnection(BuildConnectionString("master")))
			{
				cnn.Open();
				if (!exists(cnn, schema))
					new SqlCommand("CREATE DATABASE [" + schema + "]", cnn).ExecuteNonQuery();
			}
			using (SqlConnection cnn = new SqlConnection(BuildConnectionString(schema)))
			{
				cnn.Open();
				foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
					if (Regex.Replace(batch, "--.*", string.Empty).Trim().Length > 0)
						new SqlCommand(batch, cnn).ExecuteNonQuery();
			}
		}

		private static bool exists(SqlConnection cnn, string schema)
		{
			SqlCommand cmd = new SqlCommand("SELECT DB_ID(@name)", cnn);
			cmd.Parameters.AddWithValue("@name", schema);
			return !(cmd.ExecuteScalar() is DBNull);
		}
	}
}
