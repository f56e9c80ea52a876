using System;
using System.Text;

using CymeFen.FxUtility;

namespace CymeFen.Server.ConfigurationUtility.Entity
{
	/// <summary>
	/// The values the wizard's pages collect, which its last page installs.
	/// </summary>
	public class InstallationParameters
	{
		private readonly DatabaseInstaller _installDatabase = new DatabaseInstaller();

		/// <summary>The name of the server machine that clients reach the service on.</summary>
		public string ServerName { get; set; }
		/// <summary>The service's port.</summary>
		public int PortNumber { get; set; }
		/// <summary>The server's project folder.</summary>
		public string ProjectRootDirectory { get; set; }
		/// <summary>The server's shared product folder.</summary>
		public string ProductRootDirectory { get; set; }
		/// <summary>True when an existing server is upgraded.</summary>
		public bool IsUpgradeInstall { get; set; }
		/// <summary>The version an upgrade starts from.</summary>
		public double Version { get; set; }
		/// <summary>True when SQL Server Express is to be installed on this machine.</summary>
		public bool InstallNewDatabase { get; set; }
		/// <summary>The folder that holds the SQL Server Express setup program.</summary>
		public string InstallerSource { get; set; }
		/// <summary>True when the 5.0 databases are to be created.</summary>
		public bool Install50DatabaseSchemas { get; set; }
		/// <summary>True when the existing databases are to be dropped first.</summary>
		public bool DropExistingDatabases { get; set; }
		/// <summary>The connection string of the users database.</summary>
		public string UsersDbConnectionString { get; set; }
		/// <summary>The connection string of the products database.</summary>
		public string ProductsDbConnectionString { get; set; }
		/// <summary>The connection string of the projects database.</summary>
		public string ProjectDbConnectionString { get; set; }
		/// <summary>The old file manager service's cache file.</summary>
		public string CacheFilePath { get; set; }
		/// <summary>The folder of the installed server programs.</summary>
		public string AppDirectory { get; set; }
		/// <summary>The name of the administrator to create.</summary>
		public string AdminName { get; set; }
		/// <summary>The password of the administrator to create.</summary>
		public string AdminPwd { get; set; }
		/// <summary>True when the conversion or collation reset gave warnings.</summary>
		public bool ConversionWarnings { get; set; }
		/// <summary>True when the configuration completed.</summary>
		public bool CompletedSuccessfully { get; set; }

		/// <summary>The database server to install to.</summary>
		public DatabaseInstaller InstallDatabase
		{
			get { return _installDatabase; }
		}

		/// <summary>The database server and instance, as <c>server\instance</c>.</summary>
		public string DbServerInstance
		{
			get { return _installDatabase.ServerAndInstance; }
			set
			{
				string[] parts = value.Split(new char[] { '\\' }, 2);
				_installDatabase.Server = parts[0];
				_installDatabase.Instance = parts.Length > 1 ? parts[1] : string.Empty;
			}
		}

		/// <summary>The service endpoint: the file manager service's address on the server and port.</summary>
		public string Endpoint
		{
			get
			{
				UriBuilder uri = new UriBuilder(DtServiceSettings.Default.FileManagerServiceAddress);
				uri.Host = ServerName;
				uri.Port = PortNumber;
				return uri.Uri.ToString();
			}
		}

		/// <summary>
		/// Gets the summary of the configuration, for the log.
		/// </summary>
		/// <returns>One line a value; no passwords.</returns>
		public string GetSummary()
		{
			StringBuilder b = new StringBuilder();
			b.AppendFormat("Server: {0}, endpoint {1}\r\n", ServerName, Endpoint);
			b.AppendFormat("Project folder: {0}\r\nProduct folder: {1}\r\n", ProjectRootDirectory, ProductRootDirectory);
			b.AppendFormat("Database server: {0} ({1})\r\n", DbServerInstance, InstallNewDatabase ? "new" : "existing");
			b.AppendFormat("Upgrade: {0} from {1}, 5.0 schemas: {2}, drop existing databases: {3}\r\n", IsUpgradeInstall, Version, Install50DatabaseSchemas, DropExistingDatabases);
			b.AppendFormat("Programs: {0}\r\nCache file: {1}\r\nAdmin user: {2}", AppDirectory, CacheFilePath, AdminName);
			return b.ToString();
		}
	}
}
