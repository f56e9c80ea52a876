using System;
using Microsoft.VisualBasic;
using System.Runtime.InteropServices;

namespace CymeFen.FxUtility
{
    /// <summary>
    /// An instance wrapper so COM clients can reach the static DtFxSystem helpers; every member
    /// only forwards.
    /// </summary>
    [
        ComClass(ClassId, InterfaceId, EventsId),
        ClassInterface(ClassInterfaceType.None),
        Guid(ClassId)
    ]
    public class FxSystem : FxSystem._FxSystem
    {
        // These  GUIDs provide the COM identity for this class 
        // and its COM interfaces. If you change them, existing 
        // clients will no longer be able to access the class.
        public const string ClassId = "3389cede-b2eb-4346-a63a-bcb3d06c5410";
        public const string InterfaceId = "02e307e1-3bea-47ef-9273-7ee531bf75d5";
        public const string EventsId = "2928e359-80d2-41ae-b686-897a375ac404";

        /// <summary>
        /// COM clients pass these as integers, Data = 0 through Logs = 9. Inserting or reordering
        /// members changes which folder an existing caller gets.
        /// </summary>
        public enum SiFolders
        {
            Data,
            Reports,
            Templates,
            Blocks,
            Stencils,
            Images,
            Projects,
            Transformations,
            Licenses,
            Logs
        }

        public FxSystem()
        {
              
        }

        public string GetTempFolder()
        {
            return(DtFxSystem.GetTempFolder());
        }

        public string GetTempFile()
        {
            return(DtFxSystem.GetTempFile());
        }

        /// <summary>
        /// This and the next wrapper create their folder when it is missing, so a plain read can
        /// write to disk.
        /// </summary>
        public string GetAllUsersApplicationDataFolder()
        {
            return(DtFxSystem.GetAllUsersApplicationDataFolder());
        }

        public string GetCurrentUserApplicationDataFolder()
        {
            return(DtFxSystem.GetCurrentUserApplicationDataFolder());
        }

        public string GetMyDocumentsFolder()
        {
            return (DtFxSystem.GetMyDocumentsFolder());
        }

        public string GetCurrencySymbol()
        {
            return (DtFxSystem.GetCurrencySymbol());
        }

        public string GetShortDateFormat()
        {
            return (DtFxSystem.GetShortDateFormat());
        }

        public string GetLongDateFormat()
        {
            return (DtFxSystem.GetLongDateFormat());
        }

        public bool IsMetric()
        {
            return (DtFxSystem.IsMetric());
        }
      
        public string GetSiFolder(SiFolders folder)
        {
            // Creates the resolved folder when missing; for Projects it may also write the
            // registry.
            return (DtFxSystem.GetSiFolder(folder));
        }

        public string ProjectsFolder
        {
            // Both accessors touch the registry. The getter may store the default and create the
            // folder, while the setter throws DirectoryNotFoundException for a missing path.
            get { return (DtFxSystem.ProjectsFolder); } 
            set { DtFxSystem.ProjectsFolder = value; }
        }

        public SiSettings GetSiSettings()
        {
            // May rewrite si.dat with defaults when the file cannot be read.
            return (DtFxSystem.GetSiSettings());
        }

        /// <summary>
        /// Late-bound callers address members by these DispIds, so reusing or renumbering one
        /// breaks them.
        /// </summary>
        [Guid(InterfaceId)]
        [ComVisible(true)]
        public interface _FxSystem
        {
            // The path where temporary files are stored.
            // return value: string The temporary folder specific to the currently signed on user.
            [DispId(1)]
            string GetTempFolder();

            // Returns a unique temporary file name in its fully qualified form
            // creates a zero-byte file
            // return value: string The unique temporary file
            [DispId(2)]
            string GetTempFile();

            // The path where information is stored, viewed by all users
            // return value: string The all users folder
            [DispId(3)]
            string GetAllUsersApplicationDataFolder();

            // The path where information is stored, viewed by the current user
            // return value: string The current user specific folder
            [DispId(4)]
            string GetCurrentUserApplicationDataFolder();

            // The path of the user's 'My Documents' folder
            // return value: string The personal documents folder of the current user
            [DispId(5)]
            string GetMyDocumentsFolder();

            // The currency symbol of the current Region
            // return value: string currency symbol of current region
            [DispId(6)]
            string GetCurrencySymbol();

            // The short date format, which is based on the set region of the OS
            // return value: string The short date format pattern
            [DispId(7)]
            string GetShortDateFormat();

            // The long date format, which is based on the set region of the OS
            // return value: string The long date format pattern
            [DispId(8)]
            string GetLongDateFormat();

            // Whether or not the current region is metric. Based on Windows' Regional Settings.
            // return value: boolean if metric = true, else false
            [DispId(9)]
            bool IsMetric();

            // the path specific to the given folder type
            // return value: string The appropriate folder
            [DispId(10)]
            string GetSiFolder(SiFolders folder);

            // Gets or sets the 'Projects' folder location for SI Existing SI 5.0 installations will have this setting stored in the VB settings
            // return value: string The 'Projects' folder
            [DispId(11)]
            string ProjectsFolder { get; set; }

            // Gets the SiSettings from the si.dat file. If it cannot be read, a new one is created, saved and returned.
            // return value: SiSettings The settings
            [DispId(12)]
            SiSettings GetSiSettings();
        }
    }
}
