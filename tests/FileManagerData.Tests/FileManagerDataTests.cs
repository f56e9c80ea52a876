/*
 * Builds server cache XML files in the form the service saves them, imports them with
 * DataConverter into a projects database created from the 5.0 and 5.5 scripts, and checks the
 * stored projects, files and revisions through ProjectDataContext. Warnings raised through
 * OnConvertWarning are collected in the per-test list. Each test checks that list, either for
 * emptiness or for the names of the broken solutions. The last two tests run
 * RepairProjectGUIDTable on an imported database, to give projects without one a GUID and to
 * create indexes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using CymeFen.FileManager.Data;
using CymeFen.Tests.Shared;
using Xunit;

namespace FileManagerData.Tests
{
	public class FileManagerDataTests
	{
		/// <summary>
		/// A fixed GUID lets the tests find this project by ID and prove that both the import and
		/// FixGuids keep the cache's ProjectGUID.
		/// </summary>
		static readonly Guid SmithGuid = new Guid("7c9e6679-7425-40de-944b-e07fc1f90ae7");
		/// <summary>
		/// xUnit creates a new instance for each test, so this list starts empty in every test.
		/// </summary>
		readonly List<string> warnings = new List<string>();

		// A solution as the service's SvcHelper.SaveCache writes it; guid null leaves ProjectGUID out.
		static string Solution(string guid, string name, string created, string user, int userId, string machine, params string[] files)
		{
			// Each solution gets a fresh SolutionGUID. A userId of 0 writes CheckOutStatus
			// Checked, and any other value writes CheckedOutToMe. Each file is given as
			// "name:type" and split on the colon, so a file name here cannot contain ':'.
			return "<ProjectSolution><SolutionGUID>" + Guid.NewGuid() + "</SolutionGUID><SolutionFileName>" + name + ".dts</SolutionFileName>"
				+ (guid == null ? "" : "<ProjectGUID>" + guid + "</ProjectGUID>")
				+ "<ProjectUniqueId>1</ProjectUniqueId><ProjectName>" + name + "</ProjectName><ProjectNumber>P-1</ProjectNumber>"
				+ "<ProjectFileName>" + name + ".dtl</ProjectFileName><ProjectFolder>Clients/" + name + "</ProjectFolder>"
				+ "<ProjectRootFolder>/old/root</ProjectRootFolder><ProjectStatus>Open</ProjectStatus>"
				+ "<ProjectCreateDate>" + created + "</ProjectCreateDate><ProjectLastModDate>2024-03-05T16:20:11.937</ProjectLastModDate>"
				+ "<Revision>3</Revision><Archived>false</Archived><ClientName>Acme</ClientName><Designer>Ann</Designer>"
				+ "<TotInstalledPrice>12500.50</TotInstalledPrice><CreatedByID>2</CreatedByID>"
				+ "<CheckOutStatus>" + (userId == 0 ? "Checked" : "CheckedOutToMe") + "</CheckOutStatus><CheckOutDate>2024-03-06T08:15:00+01:00</CheckOutDate>"
				+ "<User>" + user + "</User><UserId>" + userId + "</UserId><MachineName>" + machine + "</MachineName>"
				+ "<ServerName>localhost</ServerName><Location>Server</Location><ProjectFiles>"
				+ string.Concat(files.Select(f => "<ProjectFile><FileName>" + f.Split(':')[0] + "</FileName><FileType>" + f.Split(':')[1]
					+ "</FileType><FileStatus>Matching</FileStatus><FileSize>2048</FileSize><FileDateTime>2024-03-05T15:20:10Z</FileDateTime></ProjectFile>"))
				+ "</ProjectFiles></ProjectSolution>";
		}

		static string Cache(params string[] solutions)
		{
			string file = Path.GetTempFileName();
			// The root and the XML Schema namespace declarations match what XmlSerializer writes
			// for the service's cache.
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ProjectSolutions xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
				+ string.Concat(solutions) + "</ProjectSolutions>");
			return file;
		}

		/// <summary>
		/// Not checked out (user id 0, empty user and machine), with one DTL file and one Visio
		/// file.
		/// </summary>
		static readonly string Smith = Solution(SmithGuid.ToString(), "Smith House", "2024-03-01T09:00:00", "", 0, "", "Smith House.dtl:DTL", "Plan.vsd:Visio");
		/// <summary>
		/// Has no ProjectGUID and the minimum DateTime as its create date, and is checked out by
		/// user 3 on a named machine.
		/// </summary>
		static readonly string Office = Solution(null, "Office", "0001-01-01T00:00:00", "ann", 3, "WS-ANN", "Office.dtl:DTL");

		string Import(params string[] solutions)
		{
			// Import returns the connection string of the database it filled, so the test can open
			// it for its assertions.
			string cnn = TestDatabase.Create("FileManagerDataTests_Projects50", "CymeFenProjects50.sql", "CymeFenProjects55.sql");
			DataConverter converter = new DataConverter(cnn);
			converter.OnConvertWarning += (s, e) => warnings.Add(e.Message);
			// "/srv/projects" is the new root; each cached ProjectFolder is joined to it, and the
			// cached ProjectRootFolder is not used.
			converter.ImportServerCacheFile(Cache(solutions), "/srv/projects");
			return cnn;
		}

		[Fact]
		public void ImportStoresEachSolutionWithItsFilesAndRevision()
		{
			string cnn = Import(Smith, Office);

			Assert.Empty(warnings);
			using (ProjectDataContext db = new ProjectDataContext(cnn))
			{
				ProjectInfo smith = db.ProjectInfos.Single(p => p.ID == SmithGuid);
				Assert.Contains("Name:     Smith House", smith.ToString());
				Assert.Contains("Files:    2", smith.ToString());
				// The folder is the new root joined with the cached relative folder, not the old
				// root.
				Assert.Equal(Path.Combine("/srv/projects", "Clients/Smith House"), smith.Folder);
				Assert.Equal(12500.50m, smith.InstalledPrice);
				// A solution that is not checked out stores an empty holder.
				Assert.Equal("", smith.CheckedOutTo);
				// File types are stored as numbers here: Visio as 1 and DTL as 0.
				Assert.Equal(new[] { "Plan.vsd:1", "Smith House.dtl:0" }, smith.ProjectFileInfos.Select(f => f.Filename + ":" + f.FileType).OrderBy(f => f));
				// The cached Revision 3 becomes the project's only revision row.
				Assert.Equal(3, smith.ProjectRevisionInfos.Single().Revision);

				// Checked out, no ProjectGUID and no create date in the cache.
				ProjectInfo office = db.ProjectInfos.Single(p => p.Name == "Office");
				// A solution without a ProjectGUID is given a new, non-empty ID.
				Assert.NotEqual(Guid.Empty, office.ID);
				// The project's holder reads "user [machine]", while its revision row holds the
				// user id in place of the name.
				Assert.Equal("ann [WS-ANN]", office.CheckedOutTo);
				// A create date at the DateTime minimum is replaced by the modified date.
				Assert.Equal(office.Modified, office.Created);
				Assert.Equal("3 [WS-ANN]", office.ProjectRevisionInfos.Single().CheckedOutTo);
			}
		}

		[Fact]
		public void BrokenSolutionWarnsAndTheRestIsImported()
		{
			// An invalid GUID and an unknown file type each give a warning and skip that solution,
			// while the valid Office is still imported.
			string cnn = Import(Solution("not-a-guid", "Broken", "2024-03-01T09:00:00", "", 0, "", "Broken.dtl:DTL"),
				Solution(null, "Odd", "2024-03-01T09:00:00", "", 0, "", "Odd.xyz:Spreadsheet"), Office);

			// Warnings arrive in cache order, so index 0 belongs to Broken and index 1 to Odd.
			Assert.Equal(2, warnings.Count);
			Assert.Contains("Broken", warnings[0]);
			Assert.Contains("Odd", warnings[1]);
			using (ProjectDataContext db = new ProjectDataContext(cnn))
				Assert.Equal(new[] { "Office" }, db.ProjectInfos.Select(p => p.Name).ToArray());
		}

		[Fact]
		public void FixGuidsGivesTheProjectWithoutGuidOneAndKeepsItsRows()
		{
			string cnn = Import(Smith);
			using (ProjectDataContext db = new ProjectDataContext(cnn))
			{
				ProjectInfo copy = db.ProjectInfos.Single();
				// ID is left unset (Guid.Empty), which gives FixGuids a project to repair; the
				// dates are copied from the imported row.
				ProjectInfo project = new ProjectInfo { Client = "", Name = "NoGuid", Filename = "NoGuid.dtl", Folder = "NoGuid", CheckOutMachine = "", CheckOutUserName = "", Modified = copy.Modified, Created = copy.Created };
				project.ProjectRevisionInfos.Add(new ProjectRevisionInfo { ID = Guid.NewGuid(), Filename = "NoGuid.dtl", CheckOutMachine = "", Modified = copy.Modified });
				db.ProjectInfos.InsertOnSubmit(project);
				db.SubmitChanges();
			}

			RepairProjectGUIDTable repair = new RepairProjectGUIDTable(cnn);
			repair.OnConvertWarning += (s, e) => warnings.Add(e.Message);
			// FixGuids must give NoGuid an ID while keeping its revision row and leaving Smith
			// House's GUID as it was.
			repair.FixGuids();

			Assert.Empty(warnings);
			using (ProjectDataContext db = new ProjectDataContext(cnn))
			{
				ProjectInfo project = db.ProjectInfos.Single(p => p.Name == "NoGuid");
				Assert.NotEqual(Guid.Empty, project.ID);
				Assert.Single(project.ProjectRevisionInfos);
				Assert.Equal(SmithGuid, db.ProjectInfos.Single(p => p.Name == "Smith House").ID);
			}
		}

		[Fact]
		public void CreateIndexesCreatesEachIndexOnce()
		{
			string cnn = Import(Smith);
			RepairProjectGUIDTable repair = new RepairProjectGUIDTable(cnn);
			repair.OnConvertWarning += (s, e) => warnings.Add(e.Message);

			repair.CreateIndexes();
			// The second call must neither warn nor add duplicate indexes.
			repair.CreateIndexes();

			Assert.Empty(warnings);
			using (SqlConnection connection = new SqlConnection(cnn))
			using (SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM sys.indexes WHERE name LIKE 'IX_Project%'", connection))
			{
				connection.Open();
				// Both calls together must leave exactly three indexes whose names start with
				// IX_Project.
				Assert.Equal(3, Convert.ToInt32(cmd.ExecuteScalar()));
			}
		}
	}
}
