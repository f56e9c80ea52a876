/*
 * Runs the configuration wizard as a separate Mono process through the test host and checks what
 * it leaves behind: its standard output and exit code, the SQL databases it creates or updates,
 * the config files it rewrites and the client configuration XML. xUnit builds a new instance for
 * each test, so the constructor seeds a Backup folder and minimal config files beside the tests
 * and drops the three test databases before every test. Dispose stops the file manager service if
 * a run started it. Run, Scalar and Open are the helpers each test uses once the wizard has
 * exited.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Xml.Serialization;

using CymeFen.FxUtility;
using CymeFen.SystemIntegrator.Registration.Client.Entity;
using CymeFen.Tests.Shared;
using Xunit;

namespace CymeFen.Server.ConfigurationUtility.Tests
{
	/// <summary>
	/// The wizard's last page as its start runs it (through WizardHost), in this folder, which stands
	/// for the installed server, against the SQL Server stand-in. The tests' App.config names the
	/// databases and the client file. The service the wizard starts is the one built beside it.
	/// </summary>
	public class ServerFinishAndUpdateTests : IDisposable
	{
		/// <summary>
		/// The files the tests seed and check, and the host executable that Run starts, are all
		/// resolved against this folder.
		/// </summary>
		private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// DropDatabases drops these names, Scalar queries them, and the expected connection
		/// strings are built from them through Conn.
		/// </summary>
		private const string Users = "WizardTests_Users50", Projects = "WizardTests_Projects50", Products = "WizardTests_Products50";
		/// <summary>
		/// Composite format whose {0} receives a database name. The tests compare the result
		/// exactly against what the wizard writes, so this text must match the wizard's own format
		/// character for character.
		/// </summary>
		private const string Conn = "Data Source=localhost;Initial Catalog={0};Persist Security Info=True;User ID=CymeFenData;Password=CymeFen55";

		public ServerFinishAndUpdateTests()
		{
			// The first test compares the wizard's copy of the service config in this folder with
			// the rewritten file.
			Directory.CreateDirectory(Path.Combine(Dir, "Backup"));
			// Writing these files fresh for every test keeps connection strings from an earlier
			// run out of the assertions.
			File.WriteAllText(Path.Combine(Dir, "Registration.exe.config"), "<configuration />");
			// One net.tcp endpoint on port 9000; the new-install test expects the wizard to
			// rewrite it to the port it is given, 9123.
			File.WriteAllText(Path.Combine(Dir, "CymeFen.Services.exe.config"), "<configuration><system.serviceModel><services>" +
				"<service name=\"CymeFen.SystemIntegrator.FileMgr.Server.FileMgrService\"><endpoint address=\"net.tcp://localhost:9000/FileManagerService\" " +
				"binding=\"netTcpBinding\" contract=\"CymeFen.SystemIntegrator.FileMgr.Server.IFileMgrService\" /></service></services></system.serviceModel></configuration>");
			// With no databases present the wizard takes the new-install path and creates them;
			// the upgrade test recreates them from scripts before it runs the wizard.
			DropDatabases();
		}

		public void Dispose()
		{
			// A service the wizard started would otherwise stay running into the next test; a
			// service that is already stopped is left alone.
			ServiceController service = new ServiceController("CymeFenFileMgrService");
			if (service.Status == ServiceControllerStatus.Running)
				service.Stop();
		}

		private static void DropDatabases()
		{
			// The drops are issued from master because a database cannot be dropped while the
			// connection is using it.
			using (SqlConnection cnn = new SqlConnection(TestDatabase.ConnectionString("master")))
			{
				cnn.Open();
				// The DB_ID check turns the drop into a no-op for a database that does not exist,
				// so the very first run works too.
				foreach (string db in new[] { Users, Projects, Products })
					TestDatabase.Execute(cnn, "IF DB_ID('" + db + "') IS NOT NULL DROP DATABASE [" + db + "]");
			}
		}

		[Fact]
		public void NewInstall_ShowsTheSummary_CreatesTheDatabasesAndAdmin_WritesTheConfiguration()
		{
			int exit;
			string output = Run(out exit, "/AdminName:wizadmin", "/AdminPwd:pw1", "/PortNumber:9123", "/ProjectRootDirectory:/srv/wizardtests/projects");

			// The wizard's output is passed as the failure message, so a failing run shows its
			// log.
			Assert.True(exit == 0, output);
			// The host prints every extra open form with a "dialog:" prefix, so this asserts that
			// no message box appeared.
			Assert.DoesNotContain("dialog:", output);
			// The host writes the first control's child texts joined by " | "; the expected
			// products folder lies under Dir.
			Assert.Contains("window: localhost | " + Path.Combine(Dir, "Products") + " | /srv/wizardtests/projects | 9123 | localhost |", output);
			Assert.Equal(1, Scalar(Users, "SELECT COUNT(*) FROM ADMIN_USERS WHERE AU_NAME = 'wizadmin'"));
			// The admin's user row must point at the Administrators group's ID.
			Assert.Equal(Scalar(Users, "SELECT GroupID FROM tblCymeFenGroups WHERE Groupname = 'Administrators'"), Scalar(Users, "SELECT U_GROUP FROM USERS WHERE U_NAME = 'wizadmin'"));
			Assert.Equal(0, Scalar(Projects, "SELECT COUNT(*) FROM ProjectInfo"));
			Assert.Equal(ServiceControllerStatus.Running, new ServiceController("CymeFenFileMgrService").Status);
			// DB_ID yields NULL, read back as DBNull, for a missing database, so this proves the
			// products database exists.
			Assert.NotEqual(DBNull.Value, Scalar("master", "SELECT DB_ID('" + Products + "')"));

			Configuration console = Open("Registration.exe.config");
			// Each setting name must receive the connection string built from Conn for its own
			// database.
			Assert.Equal(string.Format(Conn, Users), console.ConnectionStrings.ConnectionStrings["Registration.Properties.Settings.CymeFenUsers50ConnectionString"].ConnectionString);
			Assert.Equal(string.Format(Conn, Products), console.ConnectionStrings.ConnectionStrings["Registration.Properties.Settings.CymeFenProducts50ConnectionString"].ConnectionString);
			Configuration service = Open("CymeFen.Services.exe.config");
			Assert.Equal(string.Format(Conn, Projects), service.ConnectionStrings.ConnectionStrings["CymeFen.SystemIntegrator.FileMgr.Server.Properties.Settings.CymeFenProjects50ConnectionString"].ConnectionString);
			Assert.Equal("/srv/wizardtests/projects", service.AppSettings.Settings["ProjectRootFolder"].Value);
			// The endpoint address is checked in the raw file text instead of through the
			// Configuration object.
			string serviceFile = File.ReadAllText(service.FilePath);
			Assert.Contains("address=\"net.tcp://localhost:9123/FileManagerService\"", serviceFile);
			// The Backup copy must equal the updated file, not the version seeded in the
			// constructor.
			Assert.Equal(serviceFile, File.ReadAllText(Path.Combine(Dir, "Backup", "CymeFen.Services.exe.config")));
			// The client configuration is read from the all-users application data folder and
			// deserialized to compare its endpoint and projects connection string.
			using (StreamReader reader = new StreamReader(Path.Combine(DtFxSystem.GetAllUsersApplicationDataFolder(), "WizardTests.ClientServerConfiguration.xml")))
			{
				ClientServerConfiguration client = (ClientServerConfiguration)new XmlSerializer(typeof(ClientServerConfiguration)).Deserialize(reader);
				Assert.Equal("net.tcp://localhost:9123/FileManagerService", client.Endpoint);
				Assert.Equal(string.Format(Conn, Projects), client.ProjectsConn);
			}
		}

		[Fact]
		public void Upgrade50_ResetsCollations_ConvertsTheCache_UpdatesTheSchemasWithoutAnAdmin_KeepsAGivenConnectionString()
		{
			// An upgrade expects existing databases, so all three are built from the 5.0 scripts.
			TestDatabase.Create(Users, "CymeFenUsers50.sql");
			TestDatabase.Create(Projects, "CymeFenProjects50.sql");
			TestDatabase.Create(Products, "CymeFenProducts50.sql");
			// the collation reset and the cache conversion work on the database named CymeFenProjects50
			using (SqlConnection cnn = new SqlConnection(TestDatabase.Create("CymeFenProjects50", "CymeFenProjects50.sql", "CymeFenProjects55.sql")))
			{
				cnn.Open();
				// The case-sensitive collation gives the wizard's collation reset something
				// visible to change.
				TestDatabase.Execute(cnn, "ALTER TABLE tblCymeFenProjects ALTER COLUMN ProjectName nvarchar(255) COLLATE Latin1_General_CS_AS NULL");
			}
			// An old-format cache holding a single solution without a GUID; its folder Old must
			// end up under Dir/Projects after conversion.
			string cache = Path.Combine(Dir, "WizardTests.Cache.xml");
			File.WriteAllText(cache, "<ProjectSolutions><ProjectSolution><ProjectName>Old</ProjectName><ProjectFileName>Old.dtl</ProjectFileName><ProjectFolder>Old</ProjectFolder>" +
				"<ProjectCreateDate>2024-03-01T09:00:00</ProjectCreateDate><ProjectLastModDate>2024-03-01T09:00:00</ProjectLastModDate><Revision>1</Revision>" +
				"<Archived>false</Archived><TotInstalledPrice>0</TotInstalledPrice><CreatedByID>1</CreatedByID><UserId>0</UserId></ProjectSolution></ProjectSolutions>");
			int exit;
			// The schema install is turned off and only the users connection string is given, so
			// the wizard must keep it and warn only about the unset projects string.
			string output = Run(out exit, "/IsUpgradeInstall:true", "/Version:5.0", "/Install50DatabaseSchemas:false", "/AdminName:wizadmin", "/UsersDbConnectionString:Server=given;Database=Users", "/CacheFilePath:" + cache);

			Assert.True(exit == 0, output);
			Assert.Equal("SQL_Latin1_General_CP1_CI_AS", Scalar("CymeFenProjects50", "SELECT COLLATION_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE COLUMN_NAME = 'ProjectName'"));
			// The conversion writes into CymeFenProjects50 and roots the project folder at
			// Dir/Projects.
			Assert.Equal(Path.Combine(Dir, "Projects", "Old"), Scalar("CymeFenProjects50", "SELECT Folder FROM ProjectInfo WHERE Name = 'Old'"));
			Assert.Equal(0, Scalar(Projects, "SELECT COUNT(*) FROM ProjectInfo"));
			// An upgrade adds no admin, even though an admin name was passed.
			Assert.Equal(0, Scalar(Users, "SELECT COUNT(*) FROM ADMIN_USERS"));
			Assert.DoesNotContain("UsersDbConnectionString connection string not set", output);
			Assert.Contains("ProjectDbConnectionString connection string not set", output);
		}

		[Fact]
		public void RegistryOrServiceFailure_IsNotReportedAsSuccess()
		{
			int exit;
			// Mono keeps the registry in the folder this names; a file there makes each write fail.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "Registration.exe.config"));
			// Run is called with no arguments, so the wizard takes the plain new-install path and
			// reaches the registry write.
			string output = Run(out exit);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Assert.Contains("Error occured while updating registry", output);
			Assert.Equal(1, exit);

			// The first run may already have created the databases; dropping them again gives the
			// second run the same new-install starting point.
			DropDatabases();
			string service = Path.Combine(Dir, "CymeFen.Services.exe");
			// Moving the service executable aside makes the start fail; the finally block puts it
			// back even if Run throws, so later tests can start the service again.
			File.Move(service, service + ".away");
			try
			{
				output = Run(out exit);
			}
			finally
			{
				File.Move(service + ".away", service);
			}
			Assert.Contains("Attempt to start service 'CymeFenFileMgrService' failed", output);
			Assert.Equal(1, exit);
		}

		[Fact]
		public void MissingSetupFile_RunsTheDownloadedSetup()
		{
			// This is where the wizard looks for a downloaded setup, the Redist folder under the
			// current user's application data.
			string download = Path.Combine(Path.Combine(DtFxSystem.GetCurrentUserApplicationDataFolder(), "Redist"), "SQLEXPR.EXE");
			Directory.CreateDirectory(Path.GetDirectoryName(download));
			File.Copy(Path.Combine(Dir, "SQLEXPR.EXE"), download, true);
			try
			{
				int exit;
				// The installer source is the Backup folder, which holds no setup executable, so
				// the wizard must fall back to the downloaded copy.
				string output = Run(out exit, "/InstallNewDatabase:true", "/InstallerSource:" + Path.Combine(Dir, "Backup"));

				Assert.Contains(download + " exited with code 0.", output);
				Assert.Contains("Installed SQL Server 2005 Express.", output);
			}
			finally
			{
				// Deleting the copy keeps it from changing what later runs find.
				File.Delete(download);
			}
		}

		private static string Run(out int exitCode, params string[] args)
		{
			// The arguments are joined with plain spaces and no quoting, so none of them may
			// contain a space.
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "ConfigurationUtility.Tests.exe") + "\" " + string.Join(" ", args));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process wizard = Process.Start(info))
			{
				// Reading starts before the wait so a full output pipe cannot block the child
				// while the test waits for it.
				Task<string> output = wizard.StandardOutput.ReadToEndAsync();
				// 120000 ms is two minutes; a run that hangs longer is killed.
				if (!wizard.WaitForExit(120000))
					wizard.Kill();
				// The second wait makes sure a killed process has really exited before ExitCode is
				// read.
				wizard.WaitForExit();
				exitCode = wizard.ExitCode;
				return output.Result;
			}
		}

		/// <summary>
		/// Returns the raw value: a boxed int for COUNT, DBNull for a NULL result and null when the
		/// query returns no rows.
		/// </summary>
		private static object Scalar(string db, string sql)
		{
			using (SqlConnection cnn = new SqlConnection(TestDatabase.ConnectionString(db)))
			{
				cnn.Open();
				return new SqlCommand(sql, cnn).ExecuteScalar();
			}
		}

		/// <summary>
		/// Mapping the file as an exe config lets any file in Dir be opened and read with the
		/// Configuration API.
		/// </summary>
		private static Configuration Open(string file)
		{
			ExeConfigurationFileMap map = new ExeConfigurationFileMap();
			map.ExeConfigFilename = Path.Combine(Dir, file);
			return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
		}
	}
}
