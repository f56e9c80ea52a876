/*
 * Runs the final wizard step, which turns the collected InstallationParameters into a working
 * server. It can drop and recreate the databases, install a local SQL Server Express instance
 * (downloading its setup program if it is not bundled) and deploy the schema scripts. It then
 * writes registry values, creates the admin user, rewrites the application, service and client
 * configuration files, converts legacy file manager data and restarts the Windows service. Init
 * must run first, because it stores the parameters object that every later step reads and updates.
 * ValidateView runs the steps in a fixed order and reports progress through two events, which are
 * raised without a null check and so need subscribers.
 */
using System;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using CymeFen.FxUtility;
using CymeFen.FileManager.Data;
using CymeFen.Server.ConfigurationUtility.Entity;

using CymeFen.SystemIntegrator.Registration.Client.Entity;
using CymeFen.Server.ConfigurationUtility.Util;
using ConfigurationBuilder = CymeFen.Server.ConfigurationUtility.Util.ConfigurationBuilder;
using CymeFen.Utility;
using Microsoft.Win32;


namespace CymeFen.Server.ConfigurationUtility.Views
{
	/// <summary>
	/// This is the final page of the server configuration wizard.
	/// </summary>
	/// <remarks> 
	///	This page installs the database, updates the registry and config files, and starts the
	///	server service.
	/// </remarks>
	public class ServerFinishAndUpdate : UserControl, IInstallView
	{
		/// <summary>
		/// Download address for the SQL Server Express setup program. It is used only when neither
		/// the bundled installer nor a copy downloaded earlier to the per-user Redist folder
		/// exists.
		/// </summary>
		private const string SQLServerInstallerLocation = "https://downloads.example/si5/updates/redist/sqlexpr.exe";
		/// <summary>
		/// Delegate to handle initialization progress update.
		/// </summary>
		public event InstallUtilities.InitializationHandler InitializationProgress;

		/// <summary>
		/// Delegate to handle SqlServer Express installation progress update.
		/// </summary>
		public event InstallUtilities.SqlServerExpressInstallationProgressHandler SqlServerExpressInstallationProgress;

		/// <summary>
		/// Shared state for every step. Init sets it, and ValidateView and its helpers read it and
		/// also write back credentials, connection strings, the ConversionWarnings flag and
		/// CompletedSuccessfully.
		/// </summary>
		private InstallationParameters _params;
		/// <summary>
		/// Created once in the constructor so that InstallDatabase can set its instance name, setup
		/// path and sysadmin password before calling InstallExpress.
		/// </summary>
		private SQLExpressInstaller.EmbeddedInstall _sqlInstaller;
		/// <summary>
		/// Running percentage for collation reset messages. ValidateView seeds it with 35, and
		/// reset_ProgressMessage advances it by one for each message.
		/// </summary>
		private int _collatePercent;

		/// <summary>
		/// Initializes a new instance of the <see cref="ServerFinishAndUpdate"/> class.
		/// </summary>
		public ServerFinishAndUpdate()
		{
			// The designer controls must exist before Init writes the parameter values into the
			// read-only text boxes.
			InitializeComponent();
			_sqlInstaller = new SQLExpressInstaller.EmbeddedInstall();
		}

		#region IInstallView Members
		/// <summary>
		///  Initializes the view.
		/// </summary>
		/// <param name="p">Installtion parameters.</param>
		public void Init(InstallationParameters p)
		{
			// Keeps the reference rather than a copy, so changes made by later steps are visible
			// to whoever passed the parameters in.
			_params=p;
			this.ServerNameTextbox.Text=_params.ServerName;
			// Port is numeric in the parameters and is shown as text, so 8080 displays as "8080".
			this.PortTextbox.Text=_params.PortNumber.ToString();
			this.ProjectFolderTextbox.Text=_params.ProjectRootDirectory;
			this.SharedProductFolderTextbox.Text=_params.ProductRootDirectory;
			this.DatabaseTextbox.Text=_params.DbServerInstance;
		}

		/// <summary>
		/// Performs validation of the view.
		/// </summary>
		/// <returns>True if the view is valid.</returns>
		public bool ValidateView()
		{
			// The start and completion timestamps, together with the summary, bracket everything
			// this run writes to the trace log.
			Trace.TraceInformation("Start: {0}", DateTime.Now);
			Trace.TraceInformation("Configuration summary: \r\n{0}", _params.GetSummary());
			bool flag = false;
			try
			{
				// if the database is remote, we cant reset the collation automatically, so we need to tell the user
				if(_params.IsUpgradeInstall&& !_params.InstallDatabase.IsSQLServerLocal()&&!_params.InstallDatabase.UsesExpectedDbCollation())
				{
					Trace.TraceWarning("Remote database has unexpected database collation.");
					string msg="WARNING: Some of the columns in your databases may be using a "+ 
						"collation that does not match your database collation. You must run the collation "+
						"reset utility on your database server to reset those columns to match "+
						"your database. This must be done before you continue with the configuration "+
						"of your server. Continuing without correcting this will cause the Server "+
						"Configuration Wizard to fail.\r\n\r\n"+ 
						"You can find the collation reset utility in your \\Program Files\\D-Tools\\SI 5\\Server\\Utility "+ 
						"directory along with a readme file with instructions on running it. \r\n\r\n"+
						"Once you have run the utility you can continue with this server configuration.\r\n\r\n"+
						"Ready to continue?";
					// Any answer other than Yes stops the run before the first progress event, and
					// the wizard stays on this page with a false result.
					if(MessageBox.Show(msg,"Database Collation Warning",MessageBoxButtons.YesNo, MessageBoxIcon.Warning)!= DialogResult.Yes)
					{
						return false;
					}
				}
				// 1
				InitializationProgress(1,"Starting CymeFen SI5.5 Server configuration.");
				
				//2
				if(_params.DropExistingDatabases)
				{
					// The placeholder is filled with the database server and instance name, so the
					// user sees exactly which server will lose its databases.
					string message="The existing SI5 databases found on the server '{0}' will "+
						"be dropped and recreated.  Are you sure you want to do this?";
					message=string.Format(message,_params.InstallDatabase.ServerAndInstance);
					if(MessageBox.Show(message,"Drop Existing Databases",MessageBoxButtons.YesNo, MessageBoxIcon.Warning)== DialogResult.No)
					{
						// Resets the progress display to zero with no text, because the run ends
						// before any work is done.
						InitializationProgress(0,"");
						return false;
					}
					else
					{
						InitializationProgress(5,"Dropping Existing CymeFen SI5 Databases.");
						// Dropping happens only after an explicit Yes. A failed drop ends the run
						// with a dialog and a zeroed progress display rather than continuing
						// against half-dropped databases.
						if(!_params.InstallDatabase.DropExistingDatabases())
						{
							string dropFailedMessage="Existing databases could not be dropped.  Please check the log "+
								"file for further information before attempting to run the server "+
								"configuration utility again.";
							MessageBox.Show(dropFailedMessage,"Drop Existing Databases",MessageBoxButtons.OK, MessageBoxIcon.Warning);
							InitializationProgress(0,"");
							return false;
						}
					}
				}

				// 3
				InitializationProgress(10,"Installing SQL Server 2005 Express...");
				// InstallDatabase returns true without doing anything when no new local server is
				// requested. A false result means the download or install was cancelled or failed,
				// and every later step is skipped.
				if(InstallDatabase())
				{
					InitializationProgress(20,"Building D-Tools database schemas...");
					// The base schemas are deployed only when the parameters ask for them. A
					// failure here ends the run before the update scripts, registry or
					// configuration files are touched.
					if(_params.Install50DatabaseSchemas)
					{
						//5
						InitializationProgress(30,"Installing D-Tools SI5 database schemas...");
						Trace.TraceInformation("Installing D-Tools SI5 database schemas...");
						if(!install50Schemas())
						{
							Trace.TraceError("The database schemas could not be installed.");
							InitializationProgress(100,"The database schemas could not be installed.");
							return false;
						}
					}

					// Collation reset messages raised during install55SchemaUpdates continue
					// counting from this value. With 20 messages the bar moves from 35 to 54.
					_collatePercent=35;
					InitializationProgress(35,"Installing SI5.5 database schemas...");
					// The update scripts run on both the new-install and the upgrade paths. The
					// run continues whatever this step does, unless it throws.
					install55SchemaUpdates();

					// 7
					InitializationProgress(40,"Updating registry...");
					// Registry values must be written before the configuration step. If either
					// value cannot be written, the run stops with a message at 100 percent.
					if(!addRegistryKeys())
					{
						InitializationProgress(100,"The registry could not be updated.");
						return false;
					}
					

					//7
					InitializationProgress(60,"Creating D-Tools admin user...");
					// createAdminUser returns true whenever it returns, so any real failure
					// reaches the catch block below as an exception.
					createAdminUser();
				
					// 8
					_params.InstallDatabase.UserName=global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.DBUser;
					_params.InstallDatabase.Password=global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.DBPwd;
					// Each connection string is filled only when empty, so values supplied earlier
					// in the wizard are kept. Each default is logged with its password masked.
					if(string.IsNullOrEmpty(_params.UsersDbConnectionString))
					{
						_params.UsersDbConnectionString=_params.InstallDatabase.BuildConnectionString(
							global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.UsersSchema);
						Trace.TraceInformation("UsersDbConnectionString connection string not set. Using default: {0}",hidePassword(_params.UsersDbConnectionString));
					}
					if(string.IsNullOrEmpty(_params.ProductsDbConnectionString))
					{
						_params.ProductsDbConnectionString=_params.InstallDatabase.BuildConnectionString(
							global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProductSchema);
						Trace.TraceInformation("ProductsDbConnectionString connection string not set. Using default: {0}",hidePassword(_params.ProductsDbConnectionString));
					}
					if(string.IsNullOrEmpty(_params.ProjectDbConnectionString))
					{
						_params.ProjectDbConnectionString=_params.InstallDatabase.BuildConnectionString(
							global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProjectSchema);
						Trace.TraceInformation("ProjectDbConnectionString connection string not set. Using default: {0}",hidePassword(_params.ProjectDbConnectionString));
					}
					InitializationProgress(70,"Configuring environment...");
					// Its result is not checked. A file or configuration error surfaces as an
					// exception instead.
					updateConfigFiles();

					// 9
					// Now that we have the database, we can convert any existing legacy file manager data.
					if(System.IO.File.Exists(_params.CacheFilePath))
					{
						InitializationProgress(80,"Converting SI-5 file manager data...");
						ConvertFileManagerProjectData(_params.CacheFilePath);
					}

					// Clears the percentage and message that the conversion handlers may have
					// left, before the final step is announced.
					InitializationProgress(0,"");
					InitializationProgress(90,"Starting SI5.5 Server...");

					// The page's result depends only on whether the service could be started.
					// Every earlier failure has already returned false or thrown.
					flag=StartService();
					// An empty message on success lets the host show its own completion text.
					// Otherwise the failure reason is shown at 100 percent.
					InitializationProgress(100,flag ? "" : "The SI5.5 Server service could not be started.");
					this._params.CompletedSuccessfully = flag ;
				}
				else
				{
					Trace.TraceError("The database install has been canceled or failed to complete.");
					InitializationProgress(100,"The database install has been canceled or failed to complete.");
				}
			}
			catch (Exception ex)
			{
				// The result keeps whatever value it had when the exception occurred. That is
				// false unless the throw came after the service was already started.
				Trace.TraceError("Unexpected error: {0}\r\n{1}", ex.Message, ex.StackTrace);
			
				ErrorHandlerForm errorBox = new ErrorHandlerForm ( 
					this,
					ex,
					"An error occured while attempting to configure server components.") ;

				errorBox.ShowDialog  ( ) ;
			}

			Trace.TraceInformation("Complete: {0}", DateTime.Now);
			return flag;
		}

		/// <summary>
		/// Returns the connection string with its password hidden, for logging.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		/// <returns>The connection string without the password.</returns>
		private static string hidePassword(string connectionString)
		{
			// Parsing rejects malformed strings. The catch then returns an empty string, so the
			// raw text, password included, is never logged.
			try
			{
				// Masks only a password that is actually present. For example, "Data
				// Source=srv;User ID=u;Password=abc" is logged as "Data Source=srv;User
				// ID=u;Password=*****".
				SqlConnectionStringBuilder builder=new SqlConnectionStringBuilder(connectionString);
				if(!string.IsNullOrEmpty(builder.Password))
					builder.Password="*****";
				return builder.ConnectionString;
			}
			catch(Exception)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Converts the file manager data.
		/// </summary>
		/// <param name="p">Patch.</param>
		private void ConvertFileManagerProjectData(string p)
		{
			// Connects to a fixed project database name rather than the ProjectSchema setting. The
			// cache path is read from the parameters, which hold the same value the only caller
			// passes in.
			string connectionString=_params.InstallDatabase.BuildConnectionString("CymeFenProjects50");
			DataConverter converter=new DataConverter(connectionString);
			converter.OnStatusChanged+=new DataConverter.ConversionStatusUpdateHandler(dc_OnStatusChanged);
			converter.OnConvertWarning+=new DataConverter.ConversionWarningHandler(dc_OnConvertWarning);
			// The import must finish before the GUID repair and index creation below, because
			// those operate on the rows the import writes.
			converter.ImportServerCacheFile(_params.CacheFilePath,_params.ProjectRootDirectory);
			// fix project guids null error
			RepairProjectGUIDTable repairGuids=new RepairProjectGUIDTable(connectionString);
			// Both helpers report through the same handlers, so their progress and warnings reach
			// the wizard exactly as the converter's do.
			repairGuids.OnStatusChanged+=new RepairProjectGUIDTable.ConversionStatusUpdateHandler(dc_OnStatusChanged);
			repairGuids.OnConvertWarning+=new RepairProjectGUIDTable.ConversionWarningHandler(dc_OnConvertWarning);
			repairGuids.FixGuids();
			repairGuids.CreateIndexes();
		}

		/// <summary>
		/// Handles the OnConvertWarning event of the dc control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CymeFen.FileManager.Data.ConversionWarningEventArgs"/> instance containing the event data.</param>
		private void dc_OnConvertWarning(object sender, ConversionWarningEventArgs e)
		{
			// Warnings do not stop the conversion. They are logged and recorded in the shared
			// parameters for later steps or pages to read.
			Trace.TraceWarning(e.Message);
			_params.ConversionWarnings=true;
		}

		/// <summary>
		/// Handles the OnStatusChanged event of the dc control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CymeFen.FileManager.Data.ConversionStatusUpdateEventArgs"/> instance containing the event data.</param>
		private void dc_OnStatusChanged(object sender, ConversionStatusUpdateEventArgs e)
		{
			// Forwards the helper's own percentage, which replaces the 80 percent announced before
			// conversion started.
			InitializationProgress(e.PercentComplete,e.Message);
			Trace.TraceInformation(e.Message);
		}

		/// <summary>
		/// checks to see if the embedded SQL Server is in temp path
		/// </summary>
		/// <returns>String path</returns>
		private string returnSSDownloadPath()
		{
			// Returns a fixed per-user location, Redist\SQLEXPR.EXE under the current user's
			// application data folder, and creates the Redist folder if needed so the download can
			// write there.
			string tempPath=System.IO.Path.Combine(DtFxSystem.GetCurrentUserApplicationDataFolder(),"Redist");

			if(!System.IO.Directory.Exists(tempPath))
			{
				System.IO.Directory.CreateDirectory(tempPath);
			}

			tempPath=System.IO.Path.Combine(tempPath,"SQLEXPR.EXE");
			return tempPath;
		}

		/// <summary>
		/// Installs the database server if necessary.
		/// </summary>
		/// <remarks>
		/// If the user has indicated they want to use a remote database server then this skips, 
		/// so the installer must validate the connection prior to starting the install. If the 
		/// database server is local, the installer assumes it needs to install SQL Server 2005 
		/// Express.  No checks are performed to see if SQL Server 2000 or SQL Server 2005 Desktop 
		/// Edition is installed and available for use. Also if the local Express edition install
		/// fails, there is not likely to be a second attempt to install. We decided not to 
		/// support a local SQL Server 2000.
		/// </remarks>
		/// <returns>True if install or skip was success.</returns>
		private bool InstallDatabase()
		{
			// Stays true when no new server is requested, which makes the whole method a
			// successful no-op for remote or existing servers.
			bool install=true;
			if(_params.InstallNewDatabase)
			{
				SqlServerExpressInstallationProgress("Installing SQL Server 2005 Express...");

				Trace.TraceInformation("Installing SQL Server 2005 Express.");
				_sqlInstaller.InstanceName=_params.InstallDatabase.Instance;
				// The bundled setup program is looked for under the installer source folder, using
				// the file name from settings.
				_sqlInstaller.SetupFileLocation=System.IO.Path.Combine(_params.InstallerSource,global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.SQLInstaller);

				#region Try to automatically download SQL Server 2005 Express

				// Fallback order: the bundled file, then a copy already downloaded to the per-user
				// folder (reused without downloading again), then a fresh download.
				if(!System.IO.File.Exists(_sqlInstaller.SetupFileLocation))
				{
					string downloadLocation=this.returnSSDownloadPath();
					//Sql Server Express 2005 doesn't seem to exist. Try to download
					if(!System.IO.File.Exists(downloadLocation))
					{
						SqlServerExpressInstallationProgress("Downloading SQL Server 2005 Express...");
						Trace.TraceInformation("Downloading SQL Server 2005 Express...");
						try
						{
							FxWeb ftp = new FxWeb();
							// Runs synchronously, so the wizard waits here until the download
							// completes, is cancelled, or fails.
							ftp.DownloadFile1(SQLServerInstallerLocation,downloadLocation,true,true);
							
							
							Trace.TraceInformation("Downloaded SQL Server 2005 Express.");
							install=true;
						}
						catch(OperationCanceledException)
						{
							// A cancelled or failed download may leave a partial file. It is
							// deleted, ignoring any error, so the next run does not mistake it for
							// a complete installer.
							try	
							{System.IO.File.Delete( downloadLocation ) ;}
							catch {;}
							Trace.TraceWarning("SQL Server 2005 Express Download Cancelled.");
							install=false;
						}
						catch(Exception e)
						{
							try
							{System.IO.File.Delete( downloadLocation ) ;}
							catch {;}

							// Only real errors are shown to the user. A cancellation is just
							// logged, because the user chose it.
							MessageBox.Show(e.Message, "SQL Server 2005 Express Download Error", 
								MessageBoxButtons.OK, MessageBoxIcon.Stop);
							
							Trace.TraceError("Error occurred in SQL Server 2005 Express Download.\nError message: {0}",e);
							install=false;
						}
					}
					// The setup location switches to the download path only when a usable file is
					// there, either downloaded just now or left from an earlier run.
					if(install)
					{
						_sqlInstaller.SetupFileLocation = downloadLocation;
					}
				}
				// Done Trying to get SQL Server 2005 Express
				#endregion
				if(install)
				{
					Trace.TraceInformation("Installing SQL Server 2005 Express...");
					SqlServerExpressInstallationProgress("Installing SQL Server 2005 Express...");
					// The sysadmin password comes from settings and must be set before
					// InstallExpress runs.
					_sqlInstaller.SysadminPassword=global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.SAPwd;
					install=_sqlInstaller.InstallExpress();
					if(install)
					{
						Trace.TraceInformation("Installed SQL Server 2005 Express.");
					}
					else
					{
						Trace.TraceError("SQL Server 2005 Express Installation Failed.");
					}
					// Set after the attempt whether it succeeded or failed. Later steps that
					// connect before updateConfigFiles switches back therefore use Windows
					// authentication against the new instance.
					_params.InstallDatabase.UseWinAuthentication=true;
					// Processes pending window messages so the progress display can repaint after
					// the long synchronous install.
					Application.DoEvents();
				}
				// Clears the installer status text on every path through the new-install branch,
				// including a cancelled download.
				SqlServerExpressInstallationProgress("");
			}
			// True when nothing needed installing or when the local install succeeded. False when
			// the download was cancelled or failed, or when InstallExpress reported failure.
			return install;
		}

		/// <summary>
		/// Installs the database shema.
		/// </summary>
		/// <returns>Returns true on success.</returns>
		private bool install50Schemas()
		{
			// Script paths are resolved against the wizard's startup folder, so the schema files
			// must ship beside the executable.
			Trace.TraceInformation("Installing SI5.0 database schemas.");
			_params.InstallDatabase.ProductsDbScriptFilename=System.IO.Path.Combine(
				Application.StartupPath,
				global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProductSchemaFile);
			_params.InstallDatabase.ProjectsDbScriptFilename=System.IO.Path.Combine(
				Application.StartupPath,
				global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProjectSchemaFile);
			_params.InstallDatabase.UsersDbScriptFilename=System.IO.Path.Combine(
				Application.StartupPath,
				global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.UsersSchemaFile);
			_params.InstallDatabase.SchemaNameProducts=global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProductSchema;
			_params.InstallDatabase.SchemaNameProjects=global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProjectSchema;
			_params.InstallDatabase.SchemaNameUsers=global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.UsersSchema;
			// Deploys with the three script files and schema names just set on the shared database
			// object. Its result decides whether ValidateView continues.
			return _params.InstallDatabase.Deploy();
		}

		/// <summary>
		/// Installs the 5.5 database schema updates.
		/// </summary>
		private void install55SchemaUpdates()
		{
			// only run this if it is an upgrade
			if(_params.IsUpgradeInstall && _params.InstallDatabase.IsSQLServerLocal() && _params.Version==5.0)
			{
				// Collation is reset on the local server before any update script runs, so the
				// scripts work on columns that already match the database collation.
				resetCollation();
			}

			Trace.TraceInformation("Installing SI5.5 database schemas.");
			// Cant update it as is.
			_params.InstallDatabase.ProductsDbScriptFilename=String.Empty; 
			
			// Only the project and users databases get update scripts. The schema names are set
			// again because resetCollation and install50Schemas share the same database object.
			_params.InstallDatabase.ProjectsDbScriptFilename=System.IO.Path.Combine(
				Application.StartupPath,
				global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProjectSchemaFile55);
				
			_params.InstallDatabase.UsersDbScriptFilename=System.IO.Path.Combine(
				Application.StartupPath,
				global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.UsersSchemaFile55);
			_params.InstallDatabase.SchemaNameProducts=global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProductSchema;
			_params.InstallDatabase.SchemaNameProjects=global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProjectSchema;
			_params.InstallDatabase.SchemaNameUsers=global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.UsersSchema;
			// Reuses the same Deploy routine as the base install, now with the update script paths
			// set above.
			_params.InstallDatabase.Deploy();
		}

		/// <summary>
		/// Resets the collation.
		/// </summary>
		private void resetCollation()
		{
			// reset the collation before updating the DB
			CollateReset reset=new CollateReset();
			// The handlers are attached only for the length of Execute. Removing them with new
			// delegate instances works because delegate equality compares the target and the
			// method.
			reset.ProgressError+=new CollateReset.ProgressErrorMessageHandler(reset_ProgressError);
			reset.ProgressMessage+=new CollateReset.ProgressMessageHandler(reset_ProgressMessage);
			// Uses the server instance name typed into the wizard and the credentials currently
			// held by the shared database object.
			reset.Execute(_params.DbServerInstance,_params.InstallDatabase.UserName,_params.InstallDatabase.Password,_params.InstallDatabase.UseWinAuthentication,false);
			reset.ProgressError-=new CollateReset.ProgressErrorMessageHandler(reset_ProgressError);
			reset.ProgressMessage-=new CollateReset.ProgressMessageHandler(reset_ProgressMessage);
		}

		/// <summary>
		/// Handles the ProgressMessage event of the reset control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CymeFen.Utility.CollateResetProgressEventArgs"/> instance containing the event data.</param>
		private void reset_ProgressMessage(object sender, CollateResetProgressEventArgs e)
		{
			// Keeps the value below 100 even when there are many messages. After 99 the counter
			// wraps to 1, then climbs again.
			if(_collatePercent >= 100)
				_collatePercent = 1 ;

			// The post-increment reports the current value and then advances it. The first message
			// shows 35 and the next one 36.
			InitializationProgress(_collatePercent++,e.Message);
			Trace.TraceInformation(e.Message);
		}

		/// <summary>
		/// Handles the ProgressError event of the reset control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CymeFen.Utility.CollateResetProgressEventArgs"/> instance containing the event data.</param>
		private void reset_ProgressError(object sender, CollateResetProgressEventArgs e)
		{
			// A collation error does not stop the run. It raises the shared ConversionWarnings
			// flag and is logged as an error.
			_params.ConversionWarnings=true;
			Trace.TraceError(e.Message);
		}

		/// <summary>
		/// Updates the config files.
		/// </summary>
		/// <returns>Returns true if sucessful.</returns>
		private bool updateConfigFiles()
		{
			ConfigurationBuilder build=new ConfigurationBuilder();
			// Every configuration file written below uses SQL authentication with the configured
			// user. This replaces any Windows authentication set during the Express install.
			_params.InstallDatabase.UseWinAuthentication=false;
			_params.InstallDatabase.UserName=global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.DBUser;
			_params.InstallDatabase.Password=global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.DBPwd;
			
			// 1 - Server Administration Server configuration files
			Trace.TraceInformation("Updating Server Configuration Wizard config file");
			// Starts with the wizard's own exe configuration, which receives only the license
			// connection pointing at the users database.
			build.BuildConfig(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None));
			build.SetConnection(_params.InstallDatabase.BuildConnectionString(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.UsersSchema), global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.LicenseConn);
			build.Save();
			// Makes this process's next read of connection strings reload the file just saved, not
			// the copy cached at startup.
			ConfigurationManager.RefreshSection("connectionStrings");

			// 2 - Server Administration files
			string cfgFile=System.IO.Path.Combine(_params.AppDirectory, 
				global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.AdminConsoleExe);
			Trace.TraceInformation("Updating SI5.5 Server Administration application config file: {0}",cfgFile);
			// The administration console config is found under the application directory by its
			// exe name from settings. It gets license, project and product connections.
			build.BuildConfig(cfgFile);
			build.SetConnection(_params.InstallDatabase.BuildConnectionString(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.UsersSchema,false), global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.LicenseConn);
			build.SetConnection(_params.InstallDatabase.BuildConnectionString(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProjectSchema), global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProjectConn);
			build.SetConnection(_params.InstallDatabase.BuildConnectionString(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProductSchema), global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProductConn);
			build.Save();

			// 3 - Services configuration files
			cfgFile = System.IO.Path.Combine(_params.AppDirectory, global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ServiceExe);
			Trace.TraceInformation("Updating SI5.5 Server config file: {0}", cfgFile);
			// The service config gets the project and license connections, the project and product
			// root folders as app settings, and the service endpoint.
			build.BuildConfig(cfgFile);

			build.SetConnection(_params.InstallDatabase.BuildConnectionString(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProjectSchema), global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProjectConn);
			build.SetConnection(_params.InstallDatabase.BuildConnectionString(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.UsersSchema), global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.LicenseConn);
			build.SetAppSetting(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProjectRoot, _params.ProjectRootDirectory);
			build.SetAppSetting(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProductRoot, _params.ProductRootDirectory);
			build.SetServiceEnpoint(_params.Endpoint);
			build.Save();
			#region Back up the services config file
			string restoreFile=System.IO.Path.Combine(Application.StartupPath, "CymeFen.Services.exe.config");
			// The backup copy goes to a Backup subfolder of the wizard's startup folder, which
			// must already exist for the copy to succeed.
			string backupFile=System.IO.Path.Combine(System.IO.Path.Combine(Application.StartupPath,"Backup"), "CymeFen.Services.exe.config");
			if(System.IO.File.Exists(backupFile))
			{
				// File.Copy with overwrite fails on a read-only destination, so an existing backup
				// first has its attributes reset to Normal.
				System.IO.File.SetAttributes(backupFile,System.IO.FileAttributes.Normal);
			}
			// Copies the services config found in the wizard's startup folder. This is the file
			// just saved only when the application directory is that same folder.
			System.IO.File.Copy(restoreFile,backupFile,true);
			#endregion

			// 4 - Client Configuration File.
			#region  Client Configuration File.
			Trace.TraceInformation("Creating the client configuration file.");
			// Builds the settings that clients use to reach this server: database location, the
			// three connection strings, credentials, server name and endpoint. Both share paths
			// are left empty.
			ClientServerConfiguration conf=new ClientServerConfiguration();
			conf.DatabaseServer=_params.InstallDatabase.ServerAndInstance;
			conf.Endpoint=_params.Endpoint;
			conf.Password=Properties.Settings.Default.DBPwd;
			conf.ProductsConn=_params.InstallDatabase.BuildConnectionString(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProductSchema);
			conf.ProjectsConn=_params.InstallDatabase.BuildConnectionString(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProjectSchema);
			conf.UsersConn=_params.InstallDatabase.BuildConnectionString(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.UsersSchema);
			conf.ProductDBName = global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ProductSchema;
			conf.ProductShare="";
			conf.ProjectShare="";
			conf.ServerName=_params.ServerName;
			conf.UserName=Properties.Settings.Default.DBUser;
			conf.Password=Properties.Settings.Default.DBPwd;
			conf.DatabaseInstance=_params.InstallDatabase.Instance;
			conf.DatabaseMachine=_params.InstallDatabase.Server;

			XmlSerializer ser=new XmlSerializer(typeof(ClientServerConfiguration));
			// Written to the all-users application data folder under the template name from
			// settings, so every account on the machine can read it.
			string filePath=System.IO.Path.Combine(DtFxSystem.GetAllUsersApplicationDataFolder(),Properties.Settings.Default.ClientConfigTemplate);

			Trace.TraceInformation("Writing client configuration file: {0}",filePath);

			// StreamWriter created from a path replaces any existing file, so each run rewrites
			// the client configuration completely.
			TextWriter writer=new StreamWriter(filePath);
			ser.Serialize(writer,conf);
			writer.Close();
			#endregion

			// Returns true on every path that reaches this point. Any failure along the way leaves
			// the method as an exception.
			return true;
		}

		/// <summary>
		/// Starts the service.
		/// </summary>
		/// <returns>Returns true if succeed.</returns>
		private bool StartService()
		{
			Trace.TraceInformation("Starting the SI5.5 Server service.");
			try
			{
				ServiceController sc = new ServiceController(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ServiceName ) ;
				// A running or starting service is stopped first, so the restart picks up the
				// configuration files just written.
				if(sc.Status.Equals(ServiceControllerStatus.Running) || 
					sc.Status.Equals(ServiceControllerStatus.StartPending))
				{ //Force stop the service
					sc.Stop();
					// Waits up to two minutes for the stop. If it takes longer, WaitForStatus
					// throws, and the catch below returns false.
					sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0,2,0));
				}
				// Start only sends the request. The method returns true without waiting for the
				// service to reach Running.
				sc.Start();
			}
			catch(Exception ex)
			{
				Trace.TraceError("Attempt to start service '{0}' failed with exception: {1}",global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.ServiceName, ex.Message);

				// Lists every installed service name in the log, which helps diagnose a service
				// name in settings that does not match the installed service.
				foreach (ServiceController controller in ServiceController.GetServices())
				{
					Trace.TraceInformation("\tServiceName: {0}",controller.ServiceName);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Add keys to the registry.
		/// </summary>
		/// <returns>Returns true if both keys were written.</returns>
		private bool addRegistryKeys()
		{
			Trace.TraceInformation("Updating registry settings.");
			// The non-short-circuit & runs both writes even if the first fails. The result is true
			// only when both values were stored.
			return this.addRegKey("ProjectRootDirectory", _params.ProjectRootDirectory)
				& this.addRegKey("DbServerInstance", _params.DbServerInstance);
		}

		/// <summary>
		/// Adds the reg key.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="value">The value.</param>
		/// <returns>Returns true if the value was written.</returns>
		private bool addRegKey( string name, string value )
		{
			RegistryKey root = Registry.LocalMachine;
			string key = @"Software\D-Tools\SI5\Server";
			try
			{
				// Opens the key under HKEY_LOCAL_MACHINE for writing and creates it when absent.
				// Either way it is disposed after the single value is set.
				RegistryKey appKey = root.OpenSubKey ( key , true ) ;
				if (appKey == null)
				{
					appKey = root.CreateSubKey ( key ) ;
				}
				using (appKey)
				{
					// Writes a string value, replacing any earlier value with the same name.
					appKey.SetValue(name,value);
				}
			}
			catch(Exception ex)
			{
				// Errors such as missing administrator rights are logged and reported as false
				// instead of propagating.
				Trace.TraceError("Error occured while updating registry: {0}",ex.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Creates the admin user.
		/// </summary>
		/// <returns>True if action succeeds.</returns>
		private bool createAdminUser()
		{
			// Default group ID, used when the lookup below finds no Administrators row, since
			// ExecuteScalar returns null when there are no rows.
			int groupid=1;
			Trace.TraceInformation("Creating SI5.5 Server Administration admin user.");
			// only create admin user if this is a new schema
			if(_params.Install50DatabaseSchemas)
			{
				// Built with the configured database user and password that ValidateView assigned
				// just before this call.
				string connStr=_params.InstallDatabase.BuildConnectionString(global::CymeFen.Server.ConfigurationUtility.Properties.Settings.Default.UsersSchema,false);
				Trace.TraceInformation("Creating SQL connection using {0}.", hidePassword(connStr));
				using (SqlConnection cnn = new SqlConnection(connStr))
				{
					Trace.TraceInformation("Opening SQL connection.");
					cnn.Open();
					// get the admin group ID
					Trace.TraceInformation("Get Admin Group ID.");
					using (SqlCommand cmd = new SqlCommand(
						"Select [GroupID] from [tblCymeFenGroups] Where [Groupname] = 'Administrators'",cnn))
					{
						object x = cmd.ExecuteScalar();
						if(x!=null)
							groupid=(int)x;
					}
					
					// Both inserts bind the name and password as parameters, and a null name or
					// password is sent as an empty string. The server converts the password text
					// to varbinary(50) before storing it.
					using (SqlCommand cmd = new SqlCommand(
						"Insert into ADMIN_USERS(AU_NAME,AU_PASSWORD,AU_CYMEFEN) values(@name,Convert(varbinary(50),@pwd),0)"))
					{
						cmd.Parameters.Add("@name", SqlDbType.VarChar).Value = (object)this._params.AdminName ?? string.Empty;
						cmd.Parameters.Add("@pwd", SqlDbType.VarChar).Value = (object)this._params.AdminPwd ?? string.Empty;
						cmd.Connection = cnn;
						Trace.TraceInformation("Executing ADMIN_USERS TABLE INSERT.");
						cmd.ExecuteNonQuery();
					}
					// The group ID is an integer formatted into the SQL text, so it can only add
					// digits. The admin name is also stored as the user's first name.
					using (SqlCommand cmd = new SqlCommand(String.Format(
						"Insert into USERS(U_GROUP,U_NAME,U_PWD,U_LOGGED_IN,UR_ID,U_FIRST_NAME) values({0},@name,Convert(varbinary(50),@pwd),0,1,@name)",
						groupid)))
					{
						cmd.Parameters.Add("@name", SqlDbType.VarChar).Value = (object)this._params.AdminName ?? string.Empty;
						cmd.Parameters.Add("@pwd", SqlDbType.VarChar).Value = (object)this._params.AdminPwd ?? string.Empty;
						cmd.Connection=cnn;
						Trace.TraceInformation("Executing USERS TABLE INSERT.");
						cmd.ExecuteNonQuery();
					}
					Trace.TraceInformation("Closinging SQL connection.");
					cnn.Close();
				}
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		///<param name="disposing">Dispose flag.</param>
		protected override void Dispose( bool disposing )
		{
			// Designer-created components are released only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if( components != null )
					components.Dispose ( ) ;
			}
			base.Dispose ( disposing ) ;
		}

		#region Component Designer generated code


		/// <summary>
		/// Designer container. It stays null when no non-visual components are added, which Dispose
		/// checks for.
		/// </summary>
		private System.ComponentModel.IContainer components = null ;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// The five text boxes are read-only displays that Init fills from the parameters.
		/// </summary>
		private System.Windows.Forms.TextBox ServerNameTextbox;

		private System.Windows.Forms.TextBox PortTextbox;
		private System.Windows.Forms.TextBox ProjectFolderTextbox;
		private System.Windows.Forms.TextBox SharedProductFolderTextbox;
		private System.Windows.Forms.TextBox DatabaseTextbox;
		/// <summary>
		/// These two labels start with a single space as their text, and no method in this class
		/// changes them.
		/// </summary>
		private System.Windows.Forms.Label SuccessLabel;
		private System.Windows.Forms.Label SuccessMessage;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ( )
		{
			// Lays out five caption labels at x=15 beside read-only text boxes at x=132. Each box
			// sits three pixels higher than its label (label at y=6, box at y=3) so that their
			// text lines up.
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.ServerNameTextbox = new System.Windows.Forms.TextBox();
			this.PortTextbox = new System.Windows.Forms.TextBox();
			this.ProjectFolderTextbox = new System.Windows.Forms.TextBox();
			this.SharedProductFolderTextbox = new System.Windows.Forms.TextBox();
			this.DatabaseTextbox = new System.Windows.Forms.TextBox();
			this.SuccessLabel = new System.Windows.Forms.Label();
			this.SuccessMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Server name:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Port:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 58);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Project folder:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(15, 83);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(76, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "Product folder:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(15, 109);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 13);
			this.label5.TabIndex = 0;
			this.label5.Text = "Database:";
			// 
			// ServerNameTextbox
			// 
			this.ServerNameTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ServerNameTextbox.Location = new System.Drawing.Point(132, 3);
			this.ServerNameTextbox.Name = "ServerNameTextbox";
			this.ServerNameTextbox.ReadOnly = true;
			this.ServerNameTextbox.Size = new System.Drawing.Size(308, 20);
			this.ServerNameTextbox.TabIndex = 1;
			// 
			// PortTextbox
			// 
			this.PortTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.PortTextbox.Location = new System.Drawing.Point(132, 29);
			this.PortTextbox.Name = "PortTextbox";
			this.PortTextbox.ReadOnly = true;
			this.PortTextbox.Size = new System.Drawing.Size(308, 20);
			this.PortTextbox.TabIndex = 1;
			// 
			// ProjectFolderTextbox
			// 
			this.ProjectFolderTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ProjectFolderTextbox.Location = new System.Drawing.Point(132, 55);
			this.ProjectFolderTextbox.Name = "ProjectFolderTextbox";
			this.ProjectFolderTextbox.ReadOnly = true;
			this.ProjectFolderTextbox.Size = new System.Drawing.Size(308, 20);
			this.ProjectFolderTextbox.TabIndex = 1;
			// 
			// SharedProductFolderTextbox
			// 
			this.SharedProductFolderTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.SharedProductFolderTextbox.Location = new System.Drawing.Point(132, 80);
			this.SharedProductFolderTextbox.Name = "SharedProductFolderTextbox";
			this.SharedProductFolderTextbox.ReadOnly = true;
			this.SharedProductFolderTextbox.Size = new System.Drawing.Size(308, 20);
			this.SharedProductFolderTextbox.TabIndex = 1;
			// 
			// DatabaseTextbox
			// 
			this.DatabaseTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.DatabaseTextbox.Location = new System.Drawing.Point(132, 106);
			this.DatabaseTextbox.Name = "DatabaseTextbox";
			this.DatabaseTextbox.ReadOnly = true;
			this.DatabaseTextbox.Size = new System.Drawing.Size(308, 20);
			this.DatabaseTextbox.TabIndex = 1;
			// 
			// SuccessLabel
			// 
			this.SuccessLabel.AutoSize = true;
			// The bold caption and the regular message below it use the same 8.25 point font,
			// differing only in weight.
			this.SuccessLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SuccessLabel.Location = new System.Drawing.Point(15, 132);
			this.SuccessLabel.Name = "SuccessLabel";
			this.SuccessLabel.Size = new System.Drawing.Size(11, 13);
			this.SuccessLabel.TabIndex = 0;
			this.SuccessLabel.Text = " ";
			// 
			// SuccessMessage
			// 
			this.SuccessMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.SuccessMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SuccessMessage.Location = new System.Drawing.Point(15, 148);
			this.SuccessMessage.Name = "SuccessMessage";
			this.SuccessMessage.Size = new System.Drawing.Size(439, 30);
			this.SuccessMessage.TabIndex = 0;
			this.SuccessMessage.Text = " ";
			// 
			// ServerFinishAndUpdate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.DatabaseTextbox);
			this.Controls.Add(this.SharedProductFolderTextbox);
			this.Controls.Add(this.ProjectFolderTextbox);
			this.Controls.Add(this.PortTextbox);
			this.Controls.Add(this.ServerNameTextbox);
			this.Controls.Add(this.SuccessMessage);
			this.Controls.Add(this.SuccessLabel);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "ServerFinishAndUpdate";
			this.Size = new System.Drawing.Size(472, 196);
			// Layout is resumed only after all controls have been added, so the page is arranged
			// once rather than after each addition.
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
