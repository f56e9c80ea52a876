/*
 * Exercises the helpers in turn and prints each result. A single temp file from GetTempFile is
 * reused for the write-time, read-only and download checks, then deleted. The help call comes last
 * and is guarded, so a machine without a display still finishes the run. Only a missing-folder
 * error from the ProjectsFolder setter and a help failure are caught; any other exception ends the
 * program.
 */
using System;
using System.IO;
using CymeFen.FxUtility;

namespace FxUtilityExample
{
    /// <summary>
    /// Calls each job of CymeFen.FxUtility and prints what came back. The optional argument is the
    /// URL to download; without it the example downloads si.dat through a file:// URL.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            FxSystem fx = new FxSystem();
            Console.WriteLine("Temp folder: " + fx.GetTempFolder());
            string file = fx.GetTempFile();
            Console.WriteLine("Temp file: " + file);
            Console.WriteLine("Import temp folder: " + DtFxSystem.GetImportTempFolder());
            Console.WriteLine("All users data: " + fx.GetAllUsersApplicationDataFolder());
            Console.WriteLine("Current user data: " + fx.GetCurrentUserApplicationDataFolder());
            Console.WriteLine("My Documents: " + fx.GetMyDocumentsFolder());
            // Enumerating SiFolders prints every folder the enum defines, including members added
            // later, without changing this loop.
            foreach (FxSystem.SiFolders folder in Enum.GetValues(typeof(FxSystem.SiFolders)))
            {
                Console.WriteLine("SiFolder " + folder + ": " + fx.GetSiFolder(folder));
            }
            string projects = fx.ProjectsFolder;
            // The value just read is written back unchanged, as a round trip through the setter.
            fx.ProjectsFolder = projects;
            Console.WriteLine("ProjectsFolder (read and stored again): " + projects);
            try
            {
                // Only DirectoryNotFoundException is caught here, so any other error from the
                // setter ends the program.
                fx.ProjectsFolder = Path.Combine(projects, "missing");
            }
            catch (DirectoryNotFoundException ex)
            {
                Console.WriteLine("ProjectsFolder set to a missing folder: " + ex.Message);
            }
            Console.WriteLine("Currency {0}, short date {1}, long date {2}, metric {3}",
                fx.GetCurrencySymbol(), fx.GetShortDateFormat(), fx.GetLongDateFormat(), fx.IsMetric());
            Console.WriteLine("SiSettings: " + fx.GetSiSettings());

            FxFile fxFile = new FxFile();
            // A fixed timestamp makes the local and UTC write times printed below easy to compare.
            fxFile.SetLastWriteTime(file, new DateTime(2020, 1, 2, 3, 4, 5));
            fxFile.SetReadOnly(file, true);
            Console.WriteLine("Read-only: {0}, written {1} (UTC {2})", File.GetAttributes(file),
                fxFile.GetLastWriteTime(file), fxFile.GetLastWriteTimeUTC(file));
            // Read-only is cleared again before the download writes this same file and before
            // File.Delete, which refuses a read-only file.
            fxFile.SetReadOnly(file, false);
            Console.WriteLine("Read-only cleared: " + File.GetAttributes(file));

            Console.WriteLine("New GUID: " + new FxGuid().NewGuid());
            FxDateTime time = new FxDateTime();
            // The o format prints a round-trip ISO 8601 string that includes the DateTime kind
            // marker.
            Console.WriteLine("Timestamp {0}, UtcNow {1:o}", time.Timestamp, time.UtcNow);

            Console.WriteLine("Connection strings: Products={0} Users={1} Projects={2}", DtConnectionStrings.Default.Products,
                DtConnectionStrings.Default.Users, DtConnectionStrings.Default.Projects);
            DtServiceSettings service = DtServiceSettings.Default;
            Console.WriteLine("Service endpoints: {0}={1} {2}={3} {4}={5}", service.CRMServiceEndpointName, service.CRMServiceAddress,
                service.FileManagerServiceEndpointName, service.FileManagerServiceAddress,
                service.LoginServiceEndpointName, service.LoginServiceAddress);

            string url = args.Length > 0 ? args[0] : new Uri(Path.Combine(fx.GetSiFolder(FxSystem.SiFolders.Data), "si.dat")).AbsoluteUri;
            new FxWeb().DownloadFile1(url, file, false, true);
            // The byte count is read back from the temp file on disk, so it shows what was
            // actually written.
            Console.WriteLine("Downloaded {0} to {1}: {2} bytes", url, file, new FileInfo(file).Length);
            File.Delete(file);

            // Opens the help link, or shows a message when no handler opens it; that needs a display.
            try
            {
                ContextualHelper.ShowContextualHelp(1001);
                Console.WriteLine("Contextual help 1001 shown");
            }
            catch (Exception ex)
            {
                // GetBaseException walks down to the innermost exception, so a wrapped failure
                // prints its root message.
                Console.WriteLine("Contextual help 1001: " + ex.GetBaseException().Message);
            }
        }
    }
}
