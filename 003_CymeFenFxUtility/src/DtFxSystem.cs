using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Globalization;

namespace CymeFen.FxUtility
{
    /// <summary>
    /// Static helpers that FxSystem forwards to; the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    public class DtFxSystem
    {
        #region " Constants "

        private const string _AppDataPath = "D-Tools\\SI5";
        private const string _AppReportFilesFolder = "Reports";
        private const string _AppTemplateFilesFolder = "Templates";
        private const string _AppBlockFilesFolder = "Visualizations\\Blocks";
        private const string _AppStencilFilesFolder = "Visualizations\\Stencils";
        private const string _AppImageFilesFolder = "Visualizations\\Images";
        private const string _Transformations = "Transformations";

        private const string _AppName = "System Integrator v5";
        private const string _SectionName = "Settings";
        /// <summary>
        /// Registry names used by Interaction.GetSetting and SaveSetting. Changing any of them
        /// makes ProjectsFolder stop finding a path stored under the old names.
        /// </summary>
        private const string _ProjectFolderKey = "Projects Folder";

        private const string _LicenseFolder = "Lic";
        private const string _LogFolder = "Logs";
        private const string _CymeFenImport = "CymeFenImport";
        #endregion

        #region " Constructors "
        private DtFxSystem()
        {

        }
        #endregion

        #region " Methods "
        /// <summary>
        /// Returns the path where temporary files are stored in the system.
        /// </summary>
        /// <returns>The temporary folder specific to the currently signed on user.</returns>
        static public string GetTempFolder()
        {
            return My.MyProject.Computer.FileSystem.SpecialDirectories.Temp;
        }

        /// <summary>
        /// Returns a unique temporary file name in its fully qualified form. Creates a zero-byte file with the 
        /// name returned. 
        /// </summary>
        /// <returns>System.string - representing a unique file in the system's temp folder.</returns>
        static public string GetTempFile()
        {
            // The zero-byte file stays on disk and nothing here deletes it, so the caller owns its
            // removal.
            return Path.GetTempFileName();
        }

        /// <summary>
        /// Returns the Import Temp Path
        /// </summary>
        /// <returns>System.string - representing a folder in the system's temp folder that is assigned for import temp files.</returns>
        static public string GetImportTempFolder()
        {
            // Created on demand, so callers can write into it without checking that it exists.
            string importTempFolder = Path.Combine(GetTempFolder(), _CymeFenImport);
            if (! Directory.Exists(importTempFolder))
            {
                Directory.CreateDirectory(importTempFolder);
            }
            return importTempFolder;
        }

        /// <summary>
        /// Returns the path of the shared AppData folder
        /// </summary>
        static public string GetAllUsersApplicationDataFolder()
        {
            string sharedDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), _AppDataPath);
            if (! Directory.Exists(sharedDataFolder))
            {
                Directory.CreateDirectory(sharedDataFolder);
            }
            return sharedDataFolder;
        }

        /// <summary>
        /// Returns the path to the user's own App Data folder
        /// </summary>
        static public string GetCurrentUserApplicationDataFolder()
        {
            // The same _AppDataPath sits below the per-user root here and below the machine-wide
            // root in the method above.
            string currUserDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _AppDataPath);
            if (! Directory.Exists(currUserDataFolder))
            {
                Directory.CreateDirectory(currUserDataFolder);
            }
            return currUserDataFolder;
        }
        /// <summary>
        /// Gets the System Integrator "User Data" Folders
        /// </summary>
        static public string GetSiFolder(FxSystem.SiFolders folder)
        {
            // default
            string siFolder = GetAllUsersApplicationDataFolder();

            // most folders are contained in the shared app data, but a few of them are per user data folders
            switch (folder)
            {
                // shared App Data folders
                case FxSystem.SiFolders.Blocks:
                    siFolder = Path.Combine(siFolder, _AppBlockFilesFolder);
                    break;
                // Data is the shared root itself, which is where si.dat is kept.
                case FxSystem.SiFolders.Data:
                    // do nothing
                    break;
                case FxSystem.SiFolders.Images:
                    siFolder = Path.Combine(siFolder, _AppImageFilesFolder);
                    break;
                // user specific data folders
                case FxSystem.SiFolders.Reports:
                    // Reports and Licenses resolve under the per-user root, unlike the other
                    // cases, which use the shared root.
                    siFolder = Path.Combine(GetCurrentUserApplicationDataFolder(), _AppReportFilesFolder);
                    break;
                case FxSystem.SiFolders.Stencils:
                    siFolder = Path.Combine(siFolder, _AppStencilFilesFolder);
                    break;
                case FxSystem.SiFolders.Transformations:
                    siFolder = Path.Combine(siFolder, _Transformations);
                    break;
                case FxSystem.SiFolders.Templates:
                    siFolder = Path.Combine(siFolder, _AppTemplateFilesFolder);
                    break;
                case FxSystem.SiFolders.Licenses:
                    siFolder = Path.Combine(GetCurrentUserApplicationDataFolder(), _LicenseFolder);
                    break;
                case FxSystem.SiFolders.Logs:
                    siFolder = Path.Combine(siFolder, _LogFolder);
                    break;
                case FxSystem.SiFolders.Projects:
                    // Projects ignores the shared root; the path comes from the registry-backed
                    // ProjectsFolder.
                    siFolder = ProjectsFolder;
                    break;
            }

            // Any enum value not listed above also reaches here and yields the shared root.
            // CreateDirectory builds missing parents too, e.g. both Visualizations and Blocks for
            // Blocks.
            if (!Directory.Exists(siFolder))
            {
                Directory.CreateDirectory(siFolder);
            }
            return siFolder;
        }

        /// <summary>
        /// Method to return the current user's "My Documents" folder
        /// </summary>
        /// <returns>Path to the "My Documents" folder of the current user.</returns>
        static public string GetMyDocumentsFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        static public string GetCurrencySymbol()
        {
            // The currency comes from the region, while the date patterns below come from the
            // current thread's culture, so the two can disagree.
            return RegionInfo.CurrentRegion.CurrencySymbol;
        }

        static public string GetShortDateFormat()
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        }

        static public string GetLongDateFormat()
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
        }

        static public bool IsMetric()
        {
            return RegionInfo.CurrentRegion.IsMetric;
        }

        static public string ProjectsFolder
        {
            get
            {
                string defaultFolder = Path.Combine(GetMyDocumentsFolder(), "D-Tools SI5 Projects");

                // GetSetting returns defaultFolder when no value is stored.
                string folder = Interaction.GetSetting(_AppName, _SectionName, _ProjectFolderKey, defaultFolder);

                // Writing the default back makes the stored value explicit, so a later move of My
                // Documents does not move the projects folder.
                if (defaultFolder.Equals(folder))
                {
                    Interaction.SaveSetting(_AppName, _SectionName, _ProjectFolderKey, folder);
                }

                // A deleted folder is recreated, so the getter returns an existing directory or
                // throws.
                if (! Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                return folder;
            }
            set
            {
                // Unlike the getter, the setter never creates the folder; a missing path throws
                // and leaves the stored value unchanged.
                if (Directory.Exists(value))
                {
                    Interaction.SaveSetting(_AppName, _SectionName, _ProjectFolderKey, value);
                }
                else
                {
                    throw new DirectoryNotFoundException(string.Format("The directory '{0}' does not exist.", value));
                }
            }
        }

        static public SiSettings GetSiSettings()
        {
            // si.dat lives in the shared Data folder, so every user on the machine reads and
            // rewrites the same file.
            string siDataFilePath = Path.Combine(DtFxSystem.GetSiFolder(FxSystem.SiFolders.Data ), "si.dat");
            XmlTextReader reader = new XmlTextReader(siDataFilePath); 
            // With no resolver, DTD and external entity references in si.dat are not fetched while
            // reading.
            reader.XmlResolver = null;
            XmlSerializer ser = new XmlSerializer(typeof(SiSettings)); 
            SiSettings settings; 
            
            try
            { 
                // A missing, unreadable or malformed file lands in the catch, and the reader is
                // closed either way before a fresh file is written.
                settings = (SiSettings)ser.Deserialize(reader);
                return settings; 
            }

            catch (Exception ex)
            {
                Trace.TraceWarning("Exception encountered while deserializing si.dat: {0}", ex.Message);
            }
            finally
            {
                reader.Close();
            }

            // Hit the exception in deserialization, probably the file is missing or corrupted,
            // then create a new one.
            settings = new SiSettings();
                        
            // Any read failure overwrites si.dat with default SiSettings. If writing fails as
            // well, only a warning is traced and the defaults are still returned, so callers get
            // defaults rather than an exception.
            try
            {
                var settingsFromWeb = new System.Xml.XmlWriterSettings();
                settingsFromWeb.Indent = true;
                // CloseOutput makes writer.Close also release the file stream that
                // XmlWriter.Create opened.
                settingsFromWeb.CloseOutput = true;
                XmlWriter writer = XmlWriter.Create(siDataFilePath, settingsFromWeb);
                ser.Serialize(writer, settings);
                writer.Flush();
                writer.Close();

            }
            catch (Exception ex)
            {
                Trace.TraceWarning("Exception encountered while attempting to serializing si.dat: {0}", ex.Message);
            }

            return settings;
        }        
        #endregion
    }
}
