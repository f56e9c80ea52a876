using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using CymeFen.SystemIntegrator.Common;
using CymeFen.SystemIntegrator.FileMgr.Common.BusinessObjects;
using CymeFen.SystemIntegrator.FileMgr.Server;

namespace CymeFen.SystemIntegrator.FileMgr.Common
{
    /// <summary>
    /// Keeps the file manager's solution cache and the project folders under the project root:
    /// each project folder holds a project file (.dtl), its other files and the solution file
    /// (.dts) that the service writes beside the project file. The cache file is the list of
    /// solutions as plain XML.
    /// </summary>
    public class SvcHelper
    {
        #region Private Fields

        private const string PROJECT_EXT = ".dtl";
        private const string SOLUTION_EXT = ".dts";
        private const string DELETED_FOLDER = "_Deleted";

        private static readonly XmlSerializer _CacheSerializer = new XmlSerializer(typeof(BindingList<ProjectSolution>), new XmlRootAttribute("ProjectSolutions"));
        private static readonly XmlSerializer _SolutionSerializer = new XmlSerializer(typeof(ProjectSolution));
        private static readonly XmlSerializer _ProjectSerializer = new XmlSerializer(typeof(SI5Project));

        private BindingList<ProjectSolution> _Solutions = new BindingList<ProjectSolution>();

        #endregion Private Fields

        #region Public Properties

        /// <summary>The cache file; a relative name is taken under ProjectRootFolder.</summary>
        public string CacheFileName { get; set; }
        public CymeFenFileMgrCacheLocation CacheLocation { get; set; }
        public CymeFenFileMgrCacheStatus CacheStatus { get; set; }
        public CymeFenFileMgrCheckOutMode FileCheckOutMode { get; set; }
        public string FileLocation { get; set; }
        public string MachineName { get; set; }
        public string ProjectRootFolder { get; set; }
        public string ServerName { get; set; }
        public string UserName { get; set; }

        #endregion Public Properties

        #region Cache

        /// <summary>Loads the cache file; FileNotFoundException when there is none.</summary>
        public void LoadCache()
        {
            string path = CachePath();
            if (!File.Exists(path))
                throw new FileNotFoundException("The solution cache file was not found.", path);
            using (StreamReader sr = new StreamReader(path))
                _Solutions = (BindingList<ProjectSolution>)_CacheSerializer.Deserialize(sr);
            CacheStatus = CymeFenFileMgrCacheStatus.LoadFromDisk;
            Trace.TraceInformation("Solution cache loaded from {0}: {1} solutions.", path, _Solutions.Count);
        }

        public void SaveCache()
        {
            string path = CachePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (StreamWriter sw = new StreamWriter(path))
                _CacheSerializer.Serialize(sw, _Solutions);
            CacheStatus = CymeFenFileMgrCacheStatus.SavedToDisk;
        }

        /// <summary>
        /// Drops the solutions whose project file is gone and reads the others' project
        /// properties (and files, with UpdateFiles) again.
        /// </summary>
        public void UpdateCache(bool CacheSave, bool UpdateFiles)
        {
            for (int i = _Solutions.Count - 1; i >= 0; i--)
            {
                ProjectSolution sln = _Solutions[i];
                if (!File.Exists(sln.ProjectFullFileName))
                {
                    Trace.TraceWarning("Project file missing, removed from the cache: {0}", sln.ProjectFullFileName);
                    _Solutions.RemoveAt(i);
                    continue;
                }
                SetSolutionProjectProperties(ref sln);
                if (UpdateFiles)
                    UpdateSolutionFiles(sln, CymeFenFileMgrFileStatus.Matching);
            }
            CacheStatus = CymeFenFileMgrCacheStatus.Dirty;
            if (CacheSave)
                SaveCache();
        }

        public void ClearCache()
        {
            _Solutions.Clear();
            CacheStatus = CymeFenFileMgrCacheStatus.NotValid;
        }

        /// <summary>Builds the cache from the solution files (.dts) under the project root.</summary>
        public void BuildCacheBySolutions(bool CacheSave, bool UpdateFiles)
        {
            BindingList<ProjectSolution> solutions = new BindingList<ProjectSolution>();
            foreach (string path in FindFiles(SOLUTION_EXT))
            {
                ProjectSolution sln = ReadSolution(path);
                if (UpdateFiles)
                    UpdateSolutionFiles(sln, CymeFenFileMgrFileStatus.Matching);
                solutions.Add(sln);
            }
            SetCache(solutions, CacheSave);
        }

        /// <summary>
        /// Builds the cache from the project files (.dtl) under the project root. A project's
        /// solution file is read when it has one, unless ReplaceSolution; otherwise a new solution
        /// is made from the project file with the given state and written as its solution file.
        /// RefreshSolution reads a read solution's files again.
        /// </summary>
        public void BuildCacheByProjects(bool ReplaceSolution, string MachineName, string UserName, CymeFenFileMgrFileStatus FileStatus, CymeFenFileMgrCheckoutStatus CheckOutStatus, bool SaveCache, bool RefreshSolution)
        {
            BindingList<ProjectSolution> solutions = new BindingList<ProjectSolution>();
            foreach (string path in FindFiles(PROJECT_EXT))
            {
                string solutionPath = Path.ChangeExtension(path, SOLUTION_EXT);
                ProjectSolution sln;
                if (!ReplaceSolution && File.Exists(solutionPath))
                {
                    sln = ReadSolution(solutionPath);
                    if (RefreshSolution)
                        UpdateSolutionFiles(sln, FileStatus);
                }
                else
                {
                    sln = new ProjectSolution();
                    sln.SolutionGUID = Guid.NewGuid().ToString();
                    sln.SolutionFileName = Path.GetFileName(solutionPath);
                    sln.ProjectFileName = Path.GetFileName(path);
                    SetFolder(sln, RelativeFolder(path));
                    SetSolutionProjectProperties(ref sln);
                    sln.CheckOutStatus = CheckOutStatus;
                    sln.CheckOutDate = DateTime.Now;
                    sln.MachineName = MachineName;
                    sln.User = UserName;
                    sln.ServerName = ServerName;
                    sln.Location = FileLocation;
                    UpdateSolutionFiles(sln, FileStatus);
                    SaveSolution(sln);
                }
                solutions.Add(sln);
            }
            SetCache(solutions, SaveCache);
        }

        public BindingList<ProjectSolution> GetProjectSolutions()
        {
            return _Solutions;
        }

        #endregion Cache

        #region Solutions

        /// <summary>The cached solution of the project file, or null.</summary>
        public ProjectSolution GetSolution(string ProjectFullFileName)
        {
            foreach (ProjectSolution sln in _Solutions)
                if (SamePath(sln.ProjectFullFileName, ProjectFullFileName))
                    return sln;
            return null;
        }

        /// <summary>
        /// Finds the cached solution of the same project (by project GUID, else by project file)
        /// and hands it back in Solution.
        /// </summary>
        public bool GetSolution(ref ProjectSolution Solution)
        {
            ProjectSolution found = Find(Solution);
            if (found == null)
                return false;
            Solution = found;
            return true;
        }

        /// <summary>Hands back the cached solution and its file of the same name.</summary>
        public bool GetFile(ref ProjectSolution Solution, ref ProjectFile ProjFile)
        {
            ProjectFile file;
            if (!GetSolution(ref Solution) || (file = FindFile(Solution, ProjFile.FileName)) == null)
                return false;
            ProjFile = file;
            return true;
        }

        /// <summary>Adds a solution that is not cached yet, giving it its GUID and solution file name.</summary>
        public bool AddSolution(ref ProjectSolution Solution)
        {
            if (Find(Solution) != null)
                return false;
            if (string.IsNullOrEmpty(Solution.SolutionGUID))
                Solution.SolutionGUID = Guid.NewGuid().ToString();
            if (string.IsNullOrEmpty(Solution.SolutionFileName))
                Solution.SolutionFileName = Path.ChangeExtension(Solution.ProjectFileName, SOLUTION_EXT);
            foreach (ProjectFile file in Solution.ProjectFiles)
                file.SolutionGUID = Solution.SolutionGUID;
            _Solutions.Add(Solution);
            CacheStatus = CymeFenFileMgrCacheStatus.Dirty;
            return true;
        }

        /// <summary>Removes the solution from the cache; its files stay.</summary>
        public bool RemoveSolution(ref ProjectSolution Solution, bool CacheSave)
        {
            if (!GetSolution(ref Solution))
                return false;
            _Solutions.Remove(Solution);
            CacheStatus = CymeFenFileMgrCacheStatus.Dirty;
            if (CacheSave)
                SaveCache();
            return true;
        }

        /// <summary>Writes the solution file (.dts) beside the project file.</summary>
        public void SaveSolution(ProjectSolution Solution)
        {
            string path = BuildFileName(Solution.ProjectRootFolder, Solution.ProjectFolder, Path.ChangeExtension(Solution.ProjectFileName, SOLUTION_EXT));
            if (File.Exists(path))
                File.SetAttributes(path, FileAttributes.Normal);
            using (StreamWriter sw = new StreamWriter(path))
                _SolutionSerializer.Serialize(sw, Solution);
        }

        /// <summary>Reads the cached solution's project properties (and files, with UpdateFiles) again.</summary>
        public bool RefreshSolution(ref ProjectSolution Solution, bool UpdateFiles)
        {
            if (!GetSolution(ref Solution))
                return false;
            SetSolutionProjectProperties(ref Solution);
            if (UpdateFiles)
                UpdateSolutionFiles(Solution, CymeFenFileMgrFileStatus.Matching);
            CacheStatus = CymeFenFileMgrCacheStatus.Dirty;
            return true;
        }

        /// <summary>
        /// Moves the files of the cached solution's folder into DestinationFolder (under the
        /// project root), then deletes the old folder when RemoveFolder.
        /// </summary>
        public bool MoveSolution(ref ProjectSolution Solution, string DestinationFolder, bool RemoveFolder)
        {
            if (!GetSolution(ref Solution))
                return false;
            string from = Path.GetFullPath(BuildFileName(Solution.ProjectRootFolder, Solution.ProjectFolder, string.Empty)).TrimEnd(Path.DirectorySeparatorChar);
            string to = Path.GetFullPath(BuildFileName(Solution.ProjectRootFolder, DestinationFolder, string.Empty)).TrimEnd(Path.DirectorySeparatorChar);
            // A destination inside the project's own folder is not moved into itself; its own folder moves nothing.
            string skip = to.StartsWith(from + Path.DirectorySeparatorChar) || to == from ? to + Path.DirectorySeparatorChar : null;
            Directory.CreateDirectory(to);
            foreach (string path in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                if (skip != null && path.StartsWith(skip))
                    continue;
                string target = Path.Combine(to, path.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (File.Exists(target))
                    File.Delete(target);
                File.Move(path, target);
            }
            if (RemoveFolder)
                RemoveEmptyFolders(from, to);
            SetFolder(Solution, DestinationFolder);
            SaveSolution(Solution);
            CacheStatus = CymeFenFileMgrCacheStatus.Dirty;
            return true;
        }

        /// <summary>Copies the project properties of the solution's project file onto it.</summary>
        public void SetSolutionProjectProperties(ref ProjectSolution Solution)
        {
            SI5Project project;
            using (StreamReader sr = new StreamReader(Solution.ProjectFullFileName))
                project = (SI5Project)_ProjectSerializer.Deserialize(sr);
            Solution.ProjectGUID = project.ProjectGuid;
            Solution.ProjectName = project.ProjectName;
            Solution.ProjectNumber = project.ProjectNumber;
            Solution.ClientName = project.ClientName;
            Solution.Designer = project.Designer;
            Solution.SalesRep = project.SalesRep;
            Solution.ProjectManager = project.ProjectManager;
            Solution.Owner = project.Owner;
            Solution.ProjectStatus = project.ProjectStatus;
            Solution.TotInstalledPrice = project.TotInstalledPrice;
            Solution.ProjectCreateDate = project.CreateDate;
            Solution.Revision = project.Revision;
            Solution.Archived = project.Archived;
        }

        /// <summary>The path of FileName in ProjectFolder under RootFolder; the folder itself when FileName is empty.</summary>
        public string BuildFileName(string RootFolder, string ProjectFolder, string FileName)
        {
            return Path.Combine(RootFolder, ProjectFolder, FileName);
        }

        #endregion Solutions

        #region Private Methods

        /// <summary>Deletes Folder and its subfolders that hold no file, leaving Keep and what is in it.</summary>
        private static void RemoveEmptyFolders(string Folder, string Keep)
        {
            foreach (string dir in Directory.GetDirectories(Folder))
                if (dir != Keep)
                    RemoveEmptyFolders(dir, Keep);
            if (Directory.GetFileSystemEntries(Folder).Length == 0)
                Directory.Delete(Folder);
        }

        private string CachePath()
        {
            return Path.Combine(ProjectRootFolder, CacheFileName);
        }

        private void SetCache(BindingList<ProjectSolution> Solutions, bool CacheSave)
        {
            _Solutions = Solutions;
            CacheStatus = CymeFenFileMgrCacheStatus.New;
            Trace.TraceInformation("Solution cache built: {0} solutions.", Solutions.Count);
            if (CacheSave)
                SaveCache();
        }

        private ProjectSolution Find(ProjectSolution Solution)
        {
            foreach (ProjectSolution sln in _Solutions)
            {
                if (string.IsNullOrEmpty(Solution.ProjectGUID)
                    ? SamePath(sln.ProjectFullFileName, Solution.ProjectFullFileName)
                    : string.Equals(sln.ProjectGUID, Solution.ProjectGUID, StringComparison.OrdinalIgnoreCase))
                    return sln;
            }
            return null;
        }

        private static ProjectFile FindFile(ProjectSolution Solution, string FileName)
        {
            foreach (ProjectFile file in Solution.ProjectFiles)
                if (string.Equals(file.FileName, FileName, StringComparison.OrdinalIgnoreCase))
                    return file;
            return null;
        }

        private static bool SamePath(string a, string b)
        {
            return string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The files with the extension in the project folders, _Deleted left out.</summary>
        private string[] FindFiles(string Extension)
        {
            Directory.CreateDirectory(ProjectRootFolder);
            return Array.FindAll(Directory.GetFiles(ProjectRootFolder, "*" + Extension, SearchOption.AllDirectories),
                p => string.Equals(Path.GetExtension(p), Extension, StringComparison.OrdinalIgnoreCase)
                    && RelativeFolder(p).Length > 0 && !RelativeFolder(p).StartsWith(DELETED_FOLDER, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The folder of the file, relative to the project root.</summary>
        private string RelativeFolder(string FileName)
        {
            string root = Path.GetFullPath(ProjectRootFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string folder = Path.GetDirectoryName(Path.GetFullPath(FileName));
            return folder.Length > root.Length ? folder.Substring(root.Length + 1) : string.Empty;
        }

        private ProjectSolution ReadSolution(string FileName)
        {
            ProjectSolution sln;
            using (StreamReader sr = new StreamReader(FileName))
                sln = (ProjectSolution)_SolutionSerializer.Deserialize(sr);
            SetFolder(sln, RelativeFolder(FileName));
            return sln;
        }

        /// <summary>Places the solution and its files in ProjectFolder under the project root.</summary>
        private void SetFolder(ProjectSolution Solution, string ProjectFolder)
        {
            Solution.ProjectRootFolder = ProjectRootFolder;
            Solution.ProjectFolder = ProjectFolder;
            foreach (ProjectFile file in Solution.ProjectFiles)
            {
                file.ProjectRootFolder = ProjectRootFolder;
                file.ProjectFolder = ProjectFolder;
            }
        }

        /// <summary>
        /// Lists the files of the solution's folder as they are on disk: drops the missing ones,
        /// adds new ones with FileStatus, and takes each one's size and time. The .dts is left out.
        /// </summary>
        private void UpdateSolutionFiles(ProjectSolution Solution, CymeFenFileMgrFileStatus FileStatus)
        {
            for (int i = Solution.ProjectFiles.Count - 1; i >= 0; i--)
                if (!File.Exists(Solution.ProjectFiles[i].FileFullName))
                    Solution.ProjectFiles.RemoveAt(i);
            foreach (string path in Directory.GetFiles(BuildFileName(Solution.ProjectRootFolder, Solution.ProjectFolder, string.Empty)))
            {
                string extension = Path.GetExtension(path).ToLowerInvariant();
                if (extension == SOLUTION_EXT)
                    continue;
                ProjectFile file = FindFile(Solution, Path.GetFileName(path));
                if (file == null)
                {
                    file = new ProjectFile();
                    file.FileName = Path.GetFileName(path);
                    file.FileGUID = Guid.NewGuid().ToString();
                    file.FileType = extension == PROJECT_EXT ? CymeFenFileMgrServerFileTypes.DTL : extension == ".vsd" ? CymeFenFileMgrServerFileTypes.Visio
                        : extension == ".dwg" ? CymeFenFileMgrServerFileTypes.AutoCAD : extension == ".zip" ? CymeFenFileMgrServerFileTypes.ZIP : CymeFenFileMgrServerFileTypes.Other;
                    file.FileStatus = FileStatus;
                    file.ProjectFolder = Solution.ProjectFolder;
                    file.ProjectRootFolder = Solution.ProjectRootFolder;
                    file.SolutionGUID = Solution.SolutionGUID;
                    Solution.ProjectFiles.Add(file);
                }
                FileInfo info = new FileInfo(path);
                file.FileSize = info.Length;
                file.FileDateTime = info.LastWriteTimeUtc;
            }
        }

        #endregion Private Methods
    }
}
