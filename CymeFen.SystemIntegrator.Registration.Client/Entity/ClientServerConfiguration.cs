namespace CymeFen.SystemIntegrator.Registration.Client.Entity
{
	/// <summary>
	/// The client configuration file that the server configuration wizard writes (XmlSerializer):
	/// how the client programs reach the server, its service and its databases.
	/// </summary>
	public class ClientServerConfiguration
	{
		/// <summary>The server machine's name.</summary>
		public string ServerName { get; set; }
		/// <summary>The file manager service's endpoint.</summary>
		public string Endpoint { get; set; }
		/// <summary>The database server and instance.</summary>
		public string DatabaseServer { get; set; }
		/// <summary>The database server machine.</summary>
		public string DatabaseMachine { get; set; }
		/// <summary>The database instance.</summary>
		public string DatabaseInstance { get; set; }
		/// <summary>The database user.</summary>
		public string UserName { get; set; }
		/// <summary>The database user's password.</summary>
		public string Password { get; set; }
		/// <summary>The users database's connection string.</summary>
		public string UsersConn { get; set; }
		/// <summary>The projects database's connection string.</summary>
		public string ProjectsConn { get; set; }
		/// <summary>The products database's connection string.</summary>
		public string ProductsConn { get; set; }
		/// <summary>The products database's name.</summary>
		public string ProductDBName { get; set; }
		/// <summary>The shared product folder.</summary>
		public string ProductShare { get; set; }
		/// <summary>The shared project folder.</summary>
		public string ProjectShare { get; set; }
	}
}
