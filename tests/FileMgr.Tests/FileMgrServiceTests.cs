/*
 * Exercises FileMgrService directly, and in one test over a net.tcp WCF host, on a fresh temporary
 * project root for each test and a projects database created once for the class. The constructor
 * points the service's Settings at that root, that database and the configuration file beside the
 * tests, so every FileMgrService started afterwards works on them. Project writes a project folder
 * with a serialized .dtl, Msg builds the messages the service takes, and CheckedIn combines the
 * two. Fault returns the type name of the server exception behind a fault, so tests can check
 * which refusal a call raised. BusMgrSvc is used alongside the service to read or change check-out
 * state in the database without going through the service's cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Xml.Serialization;
using CymeFen.SystemIntegrator.Common;
using CymeFen.SystemIntegrator.FileMgr.Server;
using CymeFen.SystemIntegrator.FileMgr.Server.Properties;
using CymeFen.Tests.Shared;
using Xunit;
using static CymeFen.SystemIntegrator.FileMgr.Server.CymeFenFileMgrServerCacheStatus;
using static CymeFen.SystemIntegrator.FileMgr.Server.CymeFenFileMgrServerCheckoutStatus;

namespace CymeFen.FileMgr.Tests
{
    /// <summary>
    /// The file manager service on project folders of a temporary root and a test projects database.
    /// </summary>
    public class FileMgrServiceTests : IDisposable
    {
        /// <summary>
        /// A static initializer runs once per AppDomain, so all tests share this database; each
        /// project gets a new GUID, so rows from earlier tests do not collide.
        /// </summary>
        private static readonly string ConnectionString = TestDatabase.Create("FileMgrTests_Projects50", "CymeFenProjects50.sql");
        private const CymeFenFileMgrServerCheckoutStatus Mine = SolutionCheckedOutToMe;
        /// <summary>
        /// A new random folder for each test instance keeps one test's folders and cache files away
        /// from another's.
        /// </summary>
        private readonly string _Root = Path.Combine(Path.GetTempPath(), "FileMgrTests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every started service is kept so Dispose can suppress its finalizer.
        /// </summary>
        private readonly List<FileMgrService> _Services = new List<FileMgrService>();

        public FileMgrServiceTests()
        {
            Directory.CreateDirectory(_Root);
            // Settings.Default is shared by the whole process, so these values hold for every
            // service started after this point.
            Settings.Default["CymeFenProjects50ConnectionString"] = ConnectionString;
            Settings.Default.ProjectRootFolder = _Root;
            Settings.Default.ConfigurationFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FileMgrConfiguration.xml");
        }

        public void Dispose()
        {
            // The service saves its cache when finalized; the folder goes now.
            _Services.ForEach(GC.SuppressFinalize);
            // Deleting recursively removes the project folders, the .dts files and the
            // FileMgrCache.xml written under the root.
            Directory.Delete(_Root, true);
        }

        private FileMgrService Start()
        {
            // Constructing the service reads the root at once, as the start-up test shows, so any
            // project folders must exist before this call.
            FileMgrService svc = new FileMgrService();
            _Services.Add(svc);
            return svc;
        }

        /// <summary>A project folder as a client copies it to the server: the .dtl and the files.</summary>
        private string Project(string name, params string[] files)
        {
            string guid = Guid.NewGuid().ToString();
            Directory.CreateDirectory(Path.Combine(_Root, name));
            // The .dtl is an XmlSerializer-written SI5Project, which is where the service reads
            // the project's GUID and name from.
            using (StreamWriter w = new StreamWriter(Path.Combine(_Root, name, name + ".dtl")))
                new XmlSerializer(typeof(SI5Project)).Serialize(w, new SI5Project { ProjectGuid = guid, ProjectName = name });
            foreach (string file in files)
                File.WriteAllText(Path.Combine(_Root, name, file), file);
            return guid;
        }

        private static ProjectSolutionMsg Msg(string name, string guid, string user, int userId, CymeFenFileMgrServerCheckoutStatus status, params string[] added)
        {
            // The folder is the project name relative to the root, and the machine name is built
            // from the user.
            ProjectSolutionMsg msg = new ProjectSolutionMsg { ProjectName = name, ProjectGUID = guid, ProjectFolder = name, ProjectFileName = name + ".dtl",
                User = user, UserId = userId, MachineName = "PC-" + user, CheckOutStatus = status };
            foreach (string file in added)
                msg.ProjectFiles.Add(new ProjectFileMsg { FileName = file, ProjectFolder = name, FileStatus = CymeFenFileMgrServerFileStatus.Added });
            return msg;
        }

        private string CheckedIn(FileMgrService svc, string name)
        {
            string guid = Project(name, "Plan.vsd");
            // Checks the project in as user 1 holding the check-out, with the .dtl and Plan.vsd
            // added, which leaves it checked in and free.
            svc.CheckInSolution(Msg(name, guid, "ann", 1, Mine, name + ".dtl", "Plan.vsd"));
            return guid;
        }

        private static string Fault(Action call)
        {
            // Detail.Type carries the full type name of the server's exception, so callers match
            // only its end with EndsWith.
            return Assert.Throws<FaultException<ExceptionDetail>>(call).Detail.Type;
        }

        [Fact]
        public void CheckInCheckOutAndCheckInThroughTheHost()
        {
            // Port 0 makes the system choose a free port; the listener is stopped again so the
            // host can bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string address = "net.tcp://localhost:" + ((IPEndPoint)free.LocalEndpoint).Port + "/FileManagerService";
            free.Stop();
            // Passing an instance makes the host serve this one service object, which is also kept
            // in _Services.
            ServiceHost host = new ServiceHost(Start());
            host.AddServiceEndpoint(typeof(IFileMgrService), new NetTcpBinding(SecurityMode.None), address);
            ChannelFactory<IFileMgrService> factory = new ChannelFactory<IFileMgrService>(new NetTcpBinding(SecurityMode.None), address);
            // Mono's net.tcp channel stack leaves an open TransactionScope on the thread that opens
            // it, which the database calls of this thread would join.
            Thread opener = new Thread(() => { host.Open(); factory.Open(); });
            opener.Start();
            // Join waits until both are open, so the channel below is created on an opened
            // factory.
            opener.Join();
            try
            {
                IFileMgrService svc = factory.CreateChannel();
                string guid = Project("Alpha", "Plan.vsd", "Old.txt");
                // A check-in of a new project returns it as not checked out and with a positive
                // unique id.
                ProjectSolutionMsg sln = svc.CheckInSolution(Msg("Alpha", guid, "ann", 1, Mine, "Alpha.dtl", "Plan.vsd", "Old.txt"));
                Assert.Equal(NotCheckedOut, sln.CheckOutStatus);
                Assert.True(sln.ProjectUniqueId > 0);
                Assert.Equal(8, sln.ProjectFiles[1].FileSize);

                sln = svc.CheckOutSolution2(Msg("Alpha", guid, "ann", 1, NotCheckedOut));
                Assert.Equal(CheckedOutToMe, sln.CheckOutStatus);
                Assert.Equal("ann", sln.User);
                Assert.Equal(1, sln.UserId);
                // The database agrees with the service's reply that user 1 now holds the
                // check-out.
                Assert.True(new BusMgrSvc().GetStatus(guid, 1, "ann").CheckedOut);
                // User 2 cannot check in a project held by user 1.
                Assert.EndsWith("CymeFenFileMgrCheckInOutException", Fault(() => svc.CheckInSolution(Msg("Alpha", guid, "bob", 2, Mine))));

                File.WriteAllText(Path.Combine(_Root, "Alpha", "New.dwg"), "new");
                ProjectSolutionMsg checkIn = Msg("Alpha", guid, "ann", 1, Mine, "New.dwg");
                // The second check-in adds New.dwg and removes Old.txt in the same message.
                checkIn.ProjectFiles.Add(new ProjectFileMsg { FileName = "Old.txt", ProjectFolder = "Alpha", FileStatus = CymeFenFileMgrServerFileStatus.Removed });
                sln = svc.CheckInSolution(checkIn);
                Assert.Equal(NotCheckedOut, sln.CheckOutStatus);
                Assert.Equal(string.Empty, sln.User);
                // Files that are kept stay in their order, and the added file follows them.
                Assert.Equal(new[] { "Alpha.dtl", "Plan.vsd", "New.dwg" }, sln.ProjectFiles.Select(f => f.FileName));
                Assert.False(File.Exists(Path.Combine(_Root, "Alpha", "Old.txt")));
                Assert.False(new BusMgrSvc().GetStatus(guid, 1, "ann").CheckedOut);
                // The check-in rewrites both the project's .dts file and the cache file in the
                // root.
                Assert.Contains("New.dwg", File.ReadAllText(Path.Combine(_Root, "Alpha", "Alpha.dts")));
                Assert.Contains("New.dwg", File.ReadAllText(Path.Combine(_Root, "FileMgrCache.xml")));
            }
            finally
            {
                // The factory is closed before the host so the client side shuts down first.
                factory.Close();
                host.Close();
            }
        }

        [Fact]
        public void CheckOutAndCheckInRefusals()
        {
            FileMgrService svc = Start();
            // A project the service does not know gives a CymeFenSolutionException.
            Assert.EndsWith("CymeFenSolutionException", Fault(() => svc.CheckOutSolution2(Msg("Nope", Guid.NewGuid().ToString(), "ann", 1, NotCheckedOut))));
            string alpha = CheckedIn(svc, "Alpha");
            // the message says the caller holds no check-out
            Assert.EndsWith("CymeFenFileMgrCheckInOutException", Fault(() => svc.CheckInSolution(Msg("Alpha", alpha, "ann", 1, NotCheckedOut))));
            svc.CheckOutSolution2(Msg("Alpha", alpha, "ann", 1, NotCheckedOut));
            // Once user 1 holds it, a check-out by user 2 is refused.
            Assert.EndsWith("CymeFenFileMgrCheckInOutException", Fault(() => svc.CheckOutSolution2(Msg("Alpha", alpha, "bob", 2, NotCheckedOut))));
            // released in the database behind the cache's back
            new BusMgrSvc().UndoCheckOutProject(alpha, 1, "ann");
            // The cache still shows user 1 holding the project, but the database does not, and
            // that mismatch gives a database exception.
            Assert.EndsWith("CymeFenFileMgrBMDatabaseException", Fault(() => svc.CheckInSolution(Msg("Alpha", alpha, "ann", 1, Mine))));

            string beta = CheckedIn(svc, "Beta");
            SI5Project project = null;
            BMDBStatus status = null;
            // User 2 checks Beta out directly in the database while the service's cache still
            // shows it as free, so the service's check-out for user 1 is refused with a
            // BMException.
            Assert.True(new BusMgrSvc().CheckOutProject(ref project, ref status, beta, 2, "bob", DateTime.Now));
            Assert.EndsWith("CymeFenFileMgrBMException", Fault(() => svc.CheckOutSolution2(Msg("Beta", beta, "ann", 1, NotCheckedOut))));

            // a project file the server can't read is refused and left free to be written again
            string gamma = Project("Gamma");
            string dtl = Path.Combine(_Root, "Gamma", "Gamma.dtl");
            File.WriteAllText(dtl, "not a project");
            // Only a fault is required here; its type is not checked.
            Fault(() => svc.CheckInSolution(Msg("Gamma", gamma, "ann", 1, Mine, "Gamma.dtl")));
            File.WriteAllText(dtl, string.Empty);
            // the project read back after an add on the same instance
            BusMgrSvc bm = new BusMgrSvc();
            bm.AddProject(new SI5Project { ProjectGuid = gamma, ProjectName = "Gamma" }, 1, "ann");
            Assert.Equal("Gamma", bm.GetProject(gamma, 1, "ann").ProjectName);
        }

        [Fact]
        public void UndoCheckOutByItsUserOrWithTheAdminOverride()
        {
            FileMgrService svc = Start();
            string guid = CheckedIn(svc, "Alpha");
            svc.CheckOutSolution2(Msg("Alpha", guid, "ann", 1, NotCheckedOut));
            // Without the override flag, user 2 cannot undo user 1's check-out.
            Assert.EndsWith("CymeFenFileMgrCheckInOutException", Fault(() => svc.UndoCheckOutSolution(Msg("Alpha", guid, "bob", 2, Mine), false)));
            // another user's check-in of a new project comes between
            svc.CheckInSolution(Msg("Beta", Project("Beta"), "bob", 2, Mine, "Beta.dtl"));
            // The holder's undo still works after another check-in has changed the cache in
            // between.
            Assert.Equal(NotCheckedOut, svc.UndoCheckOutSolution(Msg("Alpha", guid, "ann", 1, Mine), false).CheckOutStatus);
            Assert.False(new BusMgrSvc().GetStatus(guid, 1, "ann").CheckedOut);
            // the cache's holder (nobody) asks, but the database holds no check-out for it
            Assert.EndsWith("CymeFenFileMgrBMException", Fault(() => svc.UndoCheckOutSolution(Msg("Alpha", guid, "", 0, Mine), false)));

            svc.CheckOutSolution2(Msg("Alpha", guid, "ann", 1, NotCheckedOut));
            // With the override flag set to true, user 2 can undo user 1's check-out.
            ProjectSolutionMsg sln = svc.UndoCheckOutSolution(Msg("Alpha", guid, "bob", 2, Mine), true);
            Assert.Equal(NotCheckedOut, sln.CheckOutStatus);
            Assert.False(new BusMgrSvc().GetStatus(guid, 2, "bob").CheckedOut);
        }

        [Fact]
        public void DeleteProjectMovesItsFilesToDeletedAndLogsIt()
        {
            FileMgrService svc = Start();
            string guid = CheckedIn(svc, "Alpha");
            Assert.True(svc.DeleteProject(Msg("Alpha", guid, "carl", 3, NotCheckedOut)));
            Assert.False(Directory.Exists(Path.Combine(_Root, "Alpha")));
            string deleted = Path.Combine(_Root, "_Deleted");
            // The project's files are moved into a single subfolder of _Deleted.
            Assert.Equal(new[] { "Alpha.dtl", "Plan.vsd" }, Directory.GetFiles(Directory.GetDirectories(deleted).Single()).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Contains("Deleted By: carl", File.ReadAllText(Path.Combine(deleted, "DeletedProjects.log")));
            Assert.Empty(svc.GetSolutionCache());
            // A unique ID of 0 shows that the database no longer has the project.
            Assert.Equal(0, new BusMgrSvc().GetStatus(guid, 3, "carl").ProjectUniqueID);
            // a project the server does not have counts as deleted
            Assert.True(svc.DeleteProject(Msg("Alpha", guid, "carl", 3, NotCheckedOut)));
        }

        [Fact]
        public void StartUpBuildsTheCacheOrLoadsItAndTheCacheOperations()
        {
            Project("Alpha", "Plan.vsd");
            // With no saved cache, the first service builds one from the folders and writes
            // Alpha.dts.
            ProjectSolutionMsg alpha = Start().GetSolutionCache().Single();
            Assert.Equal(NotCheckedOut, alpha.CheckOutStatus);
            Assert.Equal(2, alpha.ProjectFiles.Count);
            Assert.True(File.Exists(Path.Combine(_Root, "Alpha", "Alpha.dts")));

            Project("Beta");
            FileMgrService svc = Start();
            // Beta was created after the cache was saved, and the second service loads the saved
            // cache, so Beta does not appear.
            Assert.Equal("Alpha", svc.GetSolutionCache().Single().ProjectName);
            Assert.Equal(SavedToDisk, svc.GetServerStatus().CacheStatus);
            Assert.Equal(NotAvailable, svc.ClearCache().CacheStatus);
            Assert.Empty(svc.GetSolutionCache());
            Assert.Equal(LoadFromDisk, svc.LoadCache().CacheStatus);
            Assert.Single(svc.GetSolutionCache());
            // Beta has no solution file yet
            Assert.Equal(New, svc.BuildCacheBySolutions(false, true).CacheStatus);
            Assert.Single(svc.GetSolutionCache());
            // Building from projects reads the .dtl files, which adds Beta as not checked out.
            svc.BuildCacheByProjects(false, string.Empty, string.Empty, CymeFenFileMgrServerFileStatus.SameServerLocal, NotCheckedOut, true, true);
            Assert.Equal(new[] { "Alpha", "Beta" }, svc.GetSolutionCache().Select(s => s.ProjectName).OrderBy(n => n));
            Assert.Equal(NotCheckedOut, svc.GetSolutionCache().Single(s => s.ProjectName == "Beta").CheckOutStatus);
            File.Delete(Path.Combine(_Root, "Beta", "Beta.dtl"));
            // Once Beta's .dtl is gone, UpdateCache drops Beta and marks the cache Dirty until
            // SaveCache writes it.
            Assert.Equal(Dirty, svc.UpdateCache(false, true).CacheStatus);
            Assert.Equal("Alpha", svc.GetSolutionCache().Single().ProjectName);
            Assert.Equal(SavedToDisk, svc.SaveCache().CacheStatus);
        }

        [Fact]
        public void GetRefreshAndMoveSolutions()
        {
            FileMgrService svc = Start();
            string guid = CheckedIn(svc, "Alpha");
            ProjectSolutionMsg alpha = Msg("Alpha", guid, "ann", 1, NotCheckedOut);
            ProjectSolutionMsg nope = Msg("Nope", Guid.NewGuid().ToString(), "ann", 1, NotCheckedOut);
            Assert.Equal(guid, svc.GetSolution(Path.Combine(_Root, "Alpha", "Alpha.dtl")).ProjectGUID);
            Assert.EndsWith("CymeFenSolutionException", Fault(() => svc.GetSolution(Path.Combine(_Root, "Nope", "Nope.dtl"))));
            Assert.Equal(2, svc.GetSolutionFiles(alpha).ProjectFiles.Count);
            Assert.EndsWith("CymeFenSolutionException", Fault(() => svc.GetSolutionFiles(nope)));
            // Plan.vsd holds its own 8-character name, so its size is 8.
            Assert.Equal(8, svc.GetFile2(alpha, new ProjectFileMsg { FileName = "Plan.vsd" }).FileSize);
            Assert.EndsWith("CymeFenProjectFileException", Fault(() => svc.GetFile2(alpha, new ProjectFileMsg { FileName = "Nope.txt" })));

            File.WriteAllText(Path.Combine(_Root, "Alpha", "Site.dwg"), "site");
            // The newly found file is typed from its .dwg extension as AutoCAD.
            Assert.Contains(svc.RefreshSolution(alpha, true).ProjectFiles, f => f.FileName == "Site.dwg" && f.FileType == CymeFenFileMgrServerFileTypes.AutoCAD);
            Assert.EndsWith("CymeFenFileMgrCacheException", Fault(() => svc.RefreshSolution(nope, true)));

            Directory.CreateDirectory(Path.Combine(_Root, "Alpha", "Sub"));
            File.WriteAllText(Path.Combine(_Root, "Alpha", "Sub", "Keep.txt"), "keep");
            // The target folder is relative to the root, and the returned message carries it as
            // the new ProjectFolder.
            Assert.Equal("Archive", svc.MoveSolution(alpha, "Archive", true).ProjectFolder);
            Assert.False(Directory.Exists(Path.Combine(_Root, "Alpha")));
            Assert.True(File.Exists(Path.Combine(_Root, "Archive", "Site.dwg")));
            // Subfolders move together with the project's files.
            Assert.True(File.Exists(Path.Combine(_Root, "Archive", "Sub", "Keep.txt")));
            Assert.Equal(guid, svc.GetSolution(Path.Combine(_Root, "Archive", "Alpha.dtl")).ProjectGUID);
            // into a folder inside its own
            alpha.ProjectFolder = "Archive";
            // Moves the project into a folder inside its current one; all four files, including
            // the .dts, must arrive, along with Sub.
            svc.MoveSolution(alpha, Path.Combine("Archive", "Old"), true);
            Assert.Equal(new[] { "Alpha.dtl", "Alpha.dts", "Plan.vsd", "Site.dwg" }, Directory.GetFiles(Path.Combine(_Root, "Archive", "Old")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.True(File.Exists(Path.Combine(_Root, "Archive", "Old", "Sub", "Keep.txt")));
            // to the folder it is already in
            alpha.ProjectFolder = Path.Combine("Archive", "Old");
            // Moving to the folder the project is already in must leave the files and Sub as they
            // were.
            svc.MoveSolution(alpha, alpha.ProjectFolder, true);
            Assert.Equal(new[] { "Alpha.dtl", "Alpha.dts", "Plan.vsd", "Site.dwg" }, Directory.GetFiles(Path.Combine(_Root, "Archive", "Old")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.True(File.Exists(Path.Combine(_Root, "Archive", "Old", "Sub", "Keep.txt")));
            Assert.EndsWith("CymeFenFileMgrCacheException", Fault(() => svc.MoveSolution(nope, "Elsewhere", true)));
        }

        [Fact]
        public void StatusConfigurationAndTheRetiredOperations()
        {
            FileMgrService svc = Start();
            ServerStatusMsg status = svc.GetServerStatus();
            Assert.Equal(CymeFenFileMgrServerStatus.OnLine, status.Status);
            // ServerShare reports the configured project root.
            Assert.Equal(_Root, status.ServerShare);
            Assert.Equal("FileMgrConfiguration", svc.GetConfiguration().DocumentElement.Name);
            // The older check-out and get-file operations raise a fault whose message asks for the
            // upgrade.
            Assert.Contains("upgrade to SP3", Assert.Throws<FaultException<ExceptionDetail>>(() => svc.CheckOutSolution(new ProjectSolutionMsg())).Message);
            Assert.Contains("upgrade to SP3", Assert.Throws<FaultException<ExceptionDetail>>(() => svc.GetFile(new ProjectSolutionMsg(), new ProjectFileMsg())).Message);
        }
    }
}
