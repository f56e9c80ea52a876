using System;
using System.ComponentModel;
using System.IO;

namespace CymeFen.SystemIntegrator.FileMgr.Common.BusinessObjects
{
    /// <summary>
    /// A project as the file manager keeps it: the project file (.dtl) in ProjectFolder under
    /// ProjectRootFolder, its files and its check-out state. The solution cache and the solution
    /// file (.dts) beside the project file hold it as XML.
    /// </summary>
    public class ProjectSolution
    {
        private readonly BindingList<ProjectFile> _ProjectFiles = new BindingList<ProjectFile>();

        public string SolutionGUID { get; set; }
        public string SolutionFileName { get; set; }
        public string ProjectGUID { get; set; }
        public long ProjectUniqueId { get; set; }
        public string ProjectName { get; set; }
        public string ProjectNumber { get; set; }
        public string ProjectFileName { get; set; }
        /// <summary>The project's folder, relative to ProjectRootFolder.</summary>
        public string ProjectFolder { get; set; }
        public string ProjectRootFolder { get; set; }
        public string ProjectStatus { get; set; }
        public DateTime ProjectCreateDate { get; set; }
        public DateTime ProjectLastModDate { get; set; }
        public long Revision { get; set; }
        public bool Archived { get; set; }
        public string ClientName { get; set; }
        public string Designer { get; set; }
        public string SalesRep { get; set; }
        public string ProjectManager { get; set; }
        public string Owner { get; set; }
        public decimal TotInstalledPrice { get; set; }
        public int CreatedByID { get; set; }
        public CymeFenFileMgrCheckoutStatus CheckOutStatus { get; set; }
        public DateTime CheckOutDate { get; set; }
        public string User { get; set; }
        public long UserId { get; set; }
        public string MachineName { get; set; }
        public string ServerName { get; set; }
        public string Location { get; set; }

        public BindingList<ProjectFile> ProjectFiles
        {
            get { return _ProjectFiles; }
        }

        /// <summary>The full path of the project file.</summary>
        public string ProjectFullFileName
        {
            get { return Path.Combine(ProjectRootFolder ?? string.Empty, ProjectFolder ?? string.Empty, ProjectFileName ?? string.Empty); }
        }
    }
}
