/*
 * Declares the WCF contract that the file-manager server exposes for project solutions. It covers
 * checking solutions in and out, undoing a checkout, fetching single files and solution file
 * lists, and moving, refreshing or deleting projects. It also builds, loads, saves, updates and
 * clears a server-side solution cache, and reports server status and configuration. Solution and
 * file state travel in ProjectSolutionMsg and ProjectFileMsg, while the cache and server
 * operations answer with ServerStatusMsg. Every operation declares ExceptionDetail as a fault
 * type, so clients can receive server exceptions as typed faults.
 */
using System.Xml;
using System.Collections.Generic;
using System.ServiceModel;
using CymeFen.SystemIntegrator.FileMgr;

namespace CymeFen.SystemIntegrator.FileMgr.Server
{
    /// <summary>
    /// The contract namespace becomes part of the WSDL and of every message's XML names, so
    /// changing it breaks clients built against the current value.
    /// </summary>
    [ServiceContract(Namespace = "http://CymeFen.SystemIntegrator.FileMgr.Server")]
    public interface IFileMgrService
    {
        /// <summary>
        /// CheckInSolution is the only operation that also declares a database exception fault, so
        /// clients can catch that failure apart from the generic ExceptionDetail fault.
        /// </summary>
        [FaultContract(typeof(ExceptionDetail))]
        [FaultContract(typeof(CymeFen.SystemIntegrator.FileMgr.Common.CymeFenFileMgrBMDatabaseException))]
        [OperationContract()]
        ProjectSolutionMsg CheckInSolution(ProjectSolutionMsg SolutionMsg);

        [OperationContract()]
        [FaultContract(typeof(ExceptionDetail))]
        ProjectSolutionMsg CheckOutSolution(ProjectSolutionMsg SolutionMsg);

        [OperationContract()]
        [FaultContract(typeof(ExceptionDetail))]
        ProjectSolutionMsg CheckOutSolution2(ProjectSolutionMsg SolutionMsg);

        [FaultContract(typeof(ExceptionDetail))]
        [OperationContract()]
        ProjectSolutionMsg UndoCheckOutSolution(ProjectSolutionMsg SolutionMsg, bool AdminOverRide);

        [OperationContract()]
        [FaultContract(typeof(ExceptionDetail))]
        ProjectFileMsg GetFile(ProjectSolutionMsg SolutionMsg, ProjectFileMsg ProjFileMsg);

        [FaultContract(typeof(ExceptionDetail))]
        [OperationContract()]
        ProjectFileMsg GetFile2(ProjectSolutionMsg SolutionMsg, ProjectFileMsg ProjFileMsg);

        [FaultContract(typeof(ExceptionDetail))]
        [OperationContract()]
        ProjectSolutionMsg GetSolution(string ProjectFullFileName);

        [FaultContract(typeof(ExceptionDetail))]
        [OperationContract()]
        ProjectSolutionMsg GetSolutionFiles(ProjectSolutionMsg SolutionMsg);

        [FaultContract(typeof(ExceptionDetail))]
        [OperationContract()]
        List<ProjectSolutionMsg> GetSolutionCache();

        [OperationContract()]
        [FaultContract(typeof(ExceptionDetail))]
        ProjectSolutionMsg MoveSolution(ProjectSolutionMsg SolutionMsg, string DestinationFolder, bool RemoveFolder);

        [FaultContract(typeof(ExceptionDetail))]
        [OperationContract()]
        ProjectSolutionMsg RefreshSolution(ProjectSolutionMsg SolutionMsg, bool UpdateFiles);

        [OperationContract()]
        [FaultContract(typeof(ExceptionDetail))]
        bool DeleteProject(ProjectSolutionMsg SolutionMsg);

        [OperationContract()]
        [FaultContract(typeof(ExceptionDetail))]
        ServerStatusMsg BuildCacheBySolutions(bool CacheSave, bool UpdateFiles);

        /// <summary>
        /// The filters and options arrive as separate parameters rather than in a message object,
        /// so adding or reordering one changes the operation signature, and every client must be
        /// updated to match.
        /// </summary>
        [FaultContract(typeof(ExceptionDetail))]
        [OperationContract()]
        ServerStatusMsg BuildCacheByProjects(
            bool ReplaceSolution,
            string MachineName,
            string UserName,
             CymeFenFileMgrServerFileStatus FileStatus,
            CymeFenFileMgrServerCheckoutStatus CheckOutStatus,
            bool SaveCache,
            bool RefreshSolution);

        [OperationContract()]
        [FaultContract(typeof(ExceptionDetail))]
        ServerStatusMsg ClearCache();

        [FaultContract(typeof(ExceptionDetail))]
        [OperationContract()]
        ServerStatusMsg GetServerStatus();

        /// <summary>
        /// XmlSerializerFormat switches this operation to XmlSerializer rather than the data
        /// contract serializer used by the other operations, which governs how the returned
        /// XmlDocument goes on the wire.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(ExceptionDetail))]
        [XmlSerializerFormat()]
        XmlDocument GetConfiguration();

        [OperationContract()]
        [FaultContract(typeof(ExceptionDetail))]
        ServerStatusMsg LoadCache();

        [OperationContract()]
        [FaultContract(typeof(ExceptionDetail))]
        ServerStatusMsg SaveCache();

        [FaultContract(typeof(ExceptionDetail))]
        [OperationContract()]
        ServerStatusMsg UpdateCache(bool CacheSave, bool UpdateFiles);
    }
}
