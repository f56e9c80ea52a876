/*
 * Holds one solution file's metadata and builds its full path from the root folder, project folder
 * and file name.
 */
using System;
using System.IO;
using CymeFen.SystemIntegrator.FileMgr.Server;

namespace CymeFen.SystemIntegrator.FileMgr.Common.BusinessObjects
{
    /// <summary>
    /// One file of a solution: FileName in ProjectFolder under ProjectRootFolder.
    /// </summary>
    public class ProjectFile
    {
        public string FileName { get; set; }
        public string FileGUID { get; set; }
        public CymeFenFileMgrServerFileTypes FileType { get; set; }
        public CymeFenFileMgrFileStatus FileStatus { get; set; }
        public long FileSize { get; set; }
        public DateTime FileDateTime { get; set; }
        /// <summary>
        /// Relative to ProjectRootFolder; SvcHelper.SetFolder sets both when it places a solution.
        /// </summary>
        public string ProjectFolder { get; set; }
        public string ProjectRootFolder { get; set; }
        public string SolutionGUID { get; set; }

        /// <summary>The full path of the file.</summary>
        public string FileFullName
        {
            // Nulls become empty strings, which Path.Combine accepts and skips, so root "C:\P",
            // folder "A" and name "x.dtl" give "C:\P\A\x.dtl".
            get { return Path.Combine(ProjectRootFolder ?? string.Empty, ProjectFolder ?? string.Empty, FileName ?? string.Empty); }
        }
    }
}
