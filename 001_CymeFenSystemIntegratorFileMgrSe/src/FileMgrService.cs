/*
 * Exposes one shared WCF service over a server-side cache of project solutions and their files,
 * and keeps that cache, the project files on disk and the store behind _BusMgrSvc in step.
 * Incoming ProjectSolutionMsg and ProjectFileMsg objects are converted into ProjectSolution and
 * ProjectFile objects, looked up or changed through _SvcHelper, and converted back for the reply.
 * Check-in, check-out, undo and delete each compare the cache entry with the BMDBStatus from
 * _BusMgrSvc before changing anything, then save the solution and the whole cache. Every failure
 * leaves the service as a FaultException<ExceptionDetail> carrying the original exception's
 * message, and the cache-maintenance calls answer with a fresh server status snapshot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;
using CymeFen.SystemIntegrator.Common;
using CymeFen.SystemIntegrator.FileMgr.Common;
using CymeFen.SystemIntegrator.FileMgr.Common.BusinessObjects;

namespace CymeFen.SystemIntegrator.FileMgr.Server
{
    /// <summary>
    /// With InstanceContextMode.Single, one object serves every call from every client. The fields
    /// below and the cache inside _SvcHelper are therefore state shared across all callers for as
    /// long as the host runs.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class FileMgrService : IFileMgrService
    {
        #region Constructors & Destructors

        /// <summary>
        /// Builds the helper from settings-file values and fixed defaults, then tries to load and
        /// refresh the saved cache. When a file is missing, it rebuilds the cache from the projects
        /// instead. Machine and user names start empty, so entries built here carry no owner.
        /// </summary>
        public FileMgrService()
        {
            // All three flags are true here: the cache is saved after loading or building,
            // solutions are refreshed, and file details are updated from disk.
            bool cacheSave = true;
            bool refreshSolution = true;
            bool updateFiles = true;

            _BusMgrSvc = new BusMgrSvc();

            _DefaultCheckInStatus = CymeFenFileMgrCheckoutStatus.Checked;
            _DefaultCheckOutStatus = CymeFenFileMgrCheckoutStatus.CheckedOutToMe;
            _DefaultFileStatus = CymeFenFileMgrFileStatus.Matching;
            // SolutionFiles is the only mode the FileCheckOutMode setter accepts.
            _FileCheckOutMode = CymeFenFileMgrCheckOutMode.SolutionFiles;
            _FileLocation = "Server";
            _MachineName = string.Empty;
            _SvcHelper = new SvcHelper();
            _UserName = string.Empty;

            _CacheFileName = Properties.Settings.Default.CacheFileName;
            _ConfigurationFileName = Properties.Settings.Default.ConfigurationFileName;
            _ProjectRootFolder = Properties.Settings.Default.ProjectRootFolder;
            _ServerName = Properties.Settings.Default.ServerName;
            // The share reported in every server status is the project root folder itself.
            _ServerShare = _ProjectRootFolder;

            // The helper must receive every setting before LoadCache runs below, because it reads
            // and writes the cache with these values.
            _SvcHelper.CacheFileName = _CacheFileName;
            _SvcHelper.CacheLocation = CymeFenFileMgrCacheLocation.Server;
            // The cache counts as NotValid until a load or a build has run.
            _SvcHelper.CacheStatus = CymeFenFileMgrCacheStatus.NotValid;
            _SvcHelper.FileCheckOutMode = _FileCheckOutMode;
            _SvcHelper.FileLocation = _FileLocation;
            _SvcHelper.MachineName = _MachineName;
            _SvcHelper.ProjectRootFolder = _ProjectRootFolder;
            _SvcHelper.ServerName = _ServerName;
            _SvcHelper.UserName = _UserName;

            try
            {
                // LoadCache followed by UpdateCache(true, true) reloads the saved cache, rechecks
                // it against disk and writes it back. A FileNotFoundException from either call,
                // such as a missing cache file on first start, switches to a full build by
                // projects with file status Matching and check-in status Checked. Any other
                // exception escapes the constructor, and no service instance is created.
                _SvcHelper.LoadCache();
                _SvcHelper.UpdateCache(cacheSave, updateFiles);
            }
            catch (FileNotFoundException ex)
            {
                _SvcHelper.BuildCacheByProjects(refreshSolution, _MachineName, _UserName, _DefaultFileStatus, _DefaultCheckInStatus, cacheSave, updateFiles);
            }
        }

        ~FileMgrService()
        {
            // Runs when the garbage collector finalizes the service object and writes the cache
            // out one last time. The timing depends on when the runtime collects the object, not
            // on any call in this class.
            _SvcHelper.SaveCache();
            _SvcHelper = null;
        }

        #endregion Constructors & Destructors

        #region Public Properties

        // public properties of the service

        public CymeFenFileMgrFileStatus DefaultFileStatus
        {
            get { return _DefaultFileStatus; }
            // The value is held only here, not passed to _SvcHelper. CheckOutSolution2 and
            // UndoCheckOutSolution apply it to every file found on disk.
            set { _DefaultFileStatus = value; }
        }

        public CymeFenFileMgrCheckOutMode FileCheckOutMode
        {
            get { return _FileCheckOutMode; }
            set
            {
                // Any mode but SolutionFiles throws NotImplementedException before either field
                // changes, so the service and the helper never disagree on the mode.
                if (value != CymeFenFileMgrCheckOutMode.SolutionFiles)
                {
                    throw new NotImplementedException("Individual Files Check Out Mode not yet implemented.");
                }
                else
                {
                    _FileCheckOutMode = value;
                    _SvcHelper.FileCheckOutMode = value;
                }
            }
        }

        public string ServerName
        {
            get { return _ServerName; }
            set
            {
                // This setter and the similar ones below write both the local field and the
                // helper's copy. That keeps BuildServerStatus and SetSolutionCheckOutStatus, which
                // read the fields, in line with the helper.
                _ServerName = value;
                _SvcHelper.ServerName = value;
            }
        }

        public string FileLocation
        {
            get { return _FileLocation; }
            set
            {
                _FileLocation = value;
                _SvcHelper.FileLocation = value;
            }
        }

        public CymeFenFileMgrCacheLocation CacheLocation
        {
            // The constructor never assigns _CacheLocation, so this getter returns the enum's
            // default value until the setter runs, even though the helper was given Server
            // directly.
            get { return _CacheLocation; }
            set
            {
                _CacheLocation = value;
                _SvcHelper.CacheLocation = value;
            }
        }

        public string CacheFileName
        {
            get { return _CacheFileName; }
            set
            {
                _CacheFileName = value;
                _SvcHelper.CacheFileName = value;
            }
        }

        public string ProjectRootFolder
        {
            get { return _ProjectRootFolder; }
            set
            {
                // A new root also affects later conversions, which stamp _ProjectRootFolder onto
                // every incoming solution and file, and DeleteProject, which puts the _Deleted
                // folder under it. _ServerShare keeps the value taken in the constructor.
                _ProjectRootFolder = value;
                _SvcHelper.ProjectRootFolder = value;
            }
        }

        public string UserName
        {
            get { return _UserName; }
            // This setter and MachineName's change only the local field; _SvcHelper keeps the
            // empty strings it received in the constructor. The check-in and check-out methods
            // take user and machine from each message instead.
            set { _UserName = value; }
        }

        public string MachineName
        {
            get { return _MachineName; }
            set { _MachineName = value; }
        }

        #endregion Public Properties

        #region Public Methods

        // public methods of the service

        public ProjectSolutionMsg GetSolution(string ProjectFullFileName)
        {
            // The solution is looked up in the cache by the project's full file name. A null
            // result becomes a CymeFenSolutionException, which the first catch turns into a fault
            // like any other error.
            ProjectSolutionMsg retVal = new ProjectSolutionMsg();
            ProjectSolution sln;
            int returnCode = 0;
            string returnMsg = string.Empty;
            string returnException = string.Empty;

            try
            {
                sln = _SvcHelper.GetSolution(ProjectFullFileName);
                if (sln != null)
                {
                    retVal = ConvertSolutionToMsg(sln);
                }
                else
                {
                    returnMsg = string.Format("Solution file not found for project '{0}'.", ProjectFullFileName);
                    throw new CymeFenSolutionException(returnMsg);
                }
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            // These lines are reached only when nothing was thrown, so a successful reply always
            // carries code 0 and empty message and exception fields.
            retVal.ReturnCode = returnCode;
            retVal.ReturnException = returnException;
            retVal.ReturnMsg = returnMsg;

            return retVal;
        }

        public List<ProjectSolutionMsg> GetSolutionCache()
        {
            List<ProjectSolutionMsg> retVal;
            ProjectSolutionMsg solutionMsg;

            try
            {
                retVal = new List<ProjectSolutionMsg>();

                // Converts each cached solution, file list included, in the cache's own order. An
                // empty cache gives an empty list rather than a fault.
                BindingList<ProjectSolution> cache = _SvcHelper.GetProjectSolutions();

                foreach (ProjectSolution sln in cache)
                {
                    solutionMsg = (ConvertSolutionToMsg(sln));
                    retVal.Add(solutionMsg);
                }
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }

            return retVal;
        }

        public ProjectSolutionMsg GetSolutionFiles(ProjectSolutionMsg SolutionMsg)
        {
            ProjectSolution sln;
            ProjectSolutionMsg retVal = new ProjectSolutionMsg();
            int returnCode = 0;
            string returnMsg = string.Empty;
            string returnException = string.Empty;

            try
            {
                // The message is converted first, so its ProjectRootFolder is replaced by the
                // server's root. GetSolution(ref sln) reports whether the cache holds the solution
                // and can replace sln through the ref; whatever sln then holds is converted back.
                sln = ConvertMsgToSolution(SolutionMsg);
                if (_SvcHelper.GetSolution(ref sln))
                {
                    retVal = ConvertSolutionToMsg(sln);
                }
                else
                {
                    // These values are set before the throw, so they never reach the caller. The
                    // fault carries returnMsg as its message instead.
                    returnCode = 100;
                    returnMsg = string.Format("Solution file not found for project '{0}'.", SolutionMsg.ProjectName);
                    returnException = "CymeFenSolutionException";
                    throw new CymeFenSolutionException(returnMsg);
                }
            }
            catch (CymeFenFileMgrCacheException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (FileNotFoundException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            retVal.ReturnCode = returnCode;
            retVal.ReturnException = returnException;
            retVal.ReturnMsg = returnMsg;

            return retVal;
        }

        public ProjectFileMsg GetFile(ProjectSolutionMsg SolutionMsg, ProjectFileMsg ProjFileMsg)
        {
            // Every call ends in a fault with the fixed upgrade message. The file lookup itself is
            // done by GetFile2.
            Exception t = new Exception("Your server has been upgraded to SP3 or later. You must upgrade to SP3 or later.");
            ExceptionDetail ex2 = new ExceptionDetail(t);
            throw new FaultException<ExceptionDetail>(ex2, "Your server has been upgraded to SP3 or later. You must upgrade to SP3 or later.");
        }

        public ProjectFileMsg GetFile2(ProjectSolutionMsg SolutionMsg, ProjectFileMsg ProjFileMsg)
        {
            ProjectFileMsg retVal = new ProjectFileMsg();
            ProjectSolution sol;
            ProjectFile proj;
            int returnCode = 0;
            string returnMsg = string.Empty;
            string returnException = string.Empty;

            try
            {
                sol = ConvertMsgToSolution(SolutionMsg);
                proj = ConvertProjectFileMsgToFile(ProjFileMsg);
                // Both the solution and the requested file are converted, then GetFile(ref sol,
                // ref proj) searches the cached solution for the file and can fill proj through
                // the ref. When the file is missing, the error names the file's full name and the
                // solution's project file name.
                if (_SvcHelper.GetFile(ref sol, ref proj))
                {
                    retVal = ConvertProjectFileToMsg(proj);
                }
                else
                {
                    returnMsg = String.Format("The project file '{0}' not found in solution: [{1}].", proj.FileFullName, sol.ProjectFileName);
                    throw new CymeFenProjectFileException(returnMsg);
                }
            }
            catch (CymeFenProjectFileException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            retVal.ReturnCode = returnCode;
            retVal.ReturnException = returnException;
            retVal.ReturnMsg = returnMsg;

            return retVal;
        }

        public ProjectSolutionMsg MoveSolution(ProjectSolutionMsg SolutionMsg, string DestinationFolder, bool RemoveFolder)
        {
            ProjectSolutionMsg retVal = new ProjectSolutionMsg();
            ProjectSolution sol;
            int returnCode = 0;
            string returnMsg = string.Empty;
            string returnException = string.Empty;

            retVal.SolutionGUID = SolutionMsg.SolutionGUID;

            try
            {
                sol = ConvertMsgToSolution(SolutionMsg);
                // The helper carries out the move with DestinationFolder and RemoveFolder, and
                // whatever sol holds after the ref call is converted back. A false return is
                // reported as a CymeFenFileMgrCacheException.
                if (_SvcHelper.MoveSolution(ref sol, DestinationFolder, RemoveFolder))
                {
                    retVal = ConvertSolutionToMsg(sol);
                }
                else
                {
                    returnCode = 100;
                    returnMsg = String.Format("Solution file not found for project '{0}'.", SolutionMsg.ProjectName);
                    returnException = "CymeFenFileMgrCacheException";
                    throw new CymeFenFileMgrCacheException(returnMsg);
                }
            }
            catch (CymeFenFileMgrCacheException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (FileNotFoundException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            retVal.ReturnCode = returnCode;
            retVal.ReturnMsg = returnMsg;
            retVal.ReturnException = returnException;

            return retVal;
        }

        public ProjectSolutionMsg RefreshSolution(ProjectSolutionMsg SolutionMsg, bool UpdateFiles)
        {
            ProjectSolutionMsg retVal = new ProjectSolutionMsg();
            ProjectSolution sol;
            int returnCode = 0;
            string returnMsg = string.Empty;
            string returnException = string.Empty;

            retVal.SolutionGUID = SolutionMsg.SolutionGUID;

            try
            {
                sol = ConvertMsgToSolution(SolutionMsg);
                // UpdateFiles is passed straight to the helper. As in MoveSolution, a false result
                // becomes a cache exception and the sol left by the ref call is what returns.
                if (_SvcHelper.RefreshSolution(ref sol, UpdateFiles))
                {
                    retVal = ConvertSolutionToMsg(sol);
                }
                else
                {
                    returnCode = 100;
                    returnMsg = String.Format("Solution file not found for project '{0}'.", SolutionMsg.ProjectName);
                    returnException = "CymeFenFileMgrCacheException";
                    throw new CymeFenFileMgrCacheException(returnMsg);
                }
            }
            catch (CymeFenFileMgrCacheException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (FileNotFoundException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            retVal.ReturnCode = returnCode;
            retVal.ReturnMsg = returnMsg;
            retVal.ReturnException = returnException;

            return retVal;
        }

        public ProjectSolutionMsg CheckInSolution(ProjectSolutionMsg SolutionMsg)
        {
            ProjectSolutionMsg retVal = new ProjectSolutionMsg();
            ProjectSolution sol;
            ProjectFile proj;
            FileInfo fInfo;
            int returnCode = 0;
            string returnMsg = string.Empty;
            string returnException = string.Empty;
            // This call-time value is copied into solutionLastModDate two lines down, before
            // GetSolutionCheckOutStatus overwrites solutionCheckOutDate. solutionLastModDate
            // therefore stays the call time, and the check-in stamps it as the check-out date.
            DateTime solutionCheckOutDate = DateTime.Now;
            // These reads run before the try block, so a null SolutionMsg raises its exception
            // directly rather than as a fault.
            string machineName = SolutionMsg.MachineName;
            string userName = (string)SolutionMsg.User;
            int userId = (int)SolutionMsg.UserId;
            // solutionGUID holds the message's ProjectGUID. It is the key passed to
            // _BusMgrSvc.GetStatus in both branches below.
            string solutionGUID = SolutionMsg.ProjectGUID;
            CymeFenFileMgrCheckoutStatus solutionCheckOutStatus = CymeFenFileMgrCheckoutStatus.CheckedInFromMe;
            DateTime solutionLastModDate = solutionCheckOutDate;
            // defCheckInStatus is the status written after a successful check-in.
            // defCheckOutStatus is the only client status that lets a check-in proceed.
            CymeFenFileMgrCheckoutStatus defCheckInStatus = CymeFenFileMgrCheckoutStatus.Checked;
            CymeFenFileMgrCheckoutStatus defCheckOutStatus = CymeFenFileMgrCheckoutStatus.CheckedOutToMe;
            SI5Project slnXMLIn;
            bool useXML = false;

            try
            {
                sol = ConvertMsgToSolution(SolutionMsg);
                // Turns the status the client reports into the internal enum before the cache
                // lookup; the mapping is in GetSolutionCheckOutStatus.
                GetSolutionCheckOutStatus(ref solutionCheckOutStatus, ref solutionCheckOutDate, sol, SolutionMsg);
                // A hit means the solution is already on the server and this is the return of a
                // checked-out copy. A miss takes the else branch, which adds the project as new.
                if (_SvcHelper.GetSolution(ref sol))
                {
                    // The client must report the solution as checked out to itself. Example:
                    // message status SolutionCheckedOutToMe maps to CheckedOutToMe and passes,
                    // while NotCheckedOut with location LOCAL maps to CheckedInFromMe and is
                    // refused.
                    if (solutionCheckOutStatus != defCheckOutStatus)
                    {
                        returnMsg = string.Format("The project '{0}' is not checked out.", SolutionMsg.ProjectName);
                        throw new CymeFenFileMgrCheckInOutException(returnMsg);
                    }
                    else if ((sol.UserId == userId) || (sol.MachineName == machineName))
                    {
                        // Reached only when the cached owner matches on user ID or on machine
                        // name; one match is enough. _BusMgrSvc must then also show the project
                        // checked out to this same user ID before anything changes.
                        BMDBStatus bmSlnStatus = _BusMgrSvc.GetStatus(solutionGUID, userId, userName);
                        if (bmSlnStatus.CheckedOut && bmSlnStatus.CheckOutUserId == userId)
                        {
                            // Copies the client's descriptive fields onto the cached solution. It
                            // keeps the server's ProjectRootFolder and leaves the file list, User
                            // and UserId as cached.
                            SyncSolutionMsgToSolution(ref sol, SolutionMsg);
                            // Each file the client sends is applied according to its FileStatus.
                            // Added files are appended, Removed files are deleted from disk and
                            // from the list, and any other status updates the cached entry or
                            // appends one when the cache has none. Files the client does not send
                            // are left as they are.
                            foreach (ProjectFileMsg file in SolutionMsg.ProjectFiles)
                            {
                                proj = ConvertProjectFileMsgToFile(file);
                                // Size and time stamp come from the server copy at FileFullName.
                                // Entries for files absent on disk keep the values from the
                                // message.
                                fInfo = new FileInfo(proj.FileFullName);

                                // An Added file is not looked up first. It is appended even when
                                // the solution already lists it, so repeating Added for one file
                                // yields a second entry.
                                if (file.FileStatus == CymeFenFileMgrServerFileStatus.Added)
                                {
                                    proj.FileStatus = CymeFenFileMgrFileStatus.Matching;
                                    if (fInfo.Exists)
                                    {
                                        proj.FileSize = fInfo.Length;
                                        proj.FileDateTime = fInfo.LastWriteTimeUtc;
                                    }
                                    sol.ProjectFiles.Add(proj);
                                }
                                else if (file.FileStatus == CymeFenFileMgrServerFileStatus.Removed)
                                {
                                    // The ref call can swap proj for the entry held by sol, and
                                    // the later Remove acts on whatever proj refers to. Removed
                                    // files the solution does not list are skipped, and their disk
                                    // copies stay.
                                    if (_SvcHelper.GetFile(ref sol, ref proj))
                                    {
                                        if (fInfo.Exists)
                                        {
                                            // Setting Normal clears attributes such as ReadOnly;
                                            // FileInfo.Delete throws on a read-only file
                                            // otherwise.
                                            fInfo.Attributes = FileAttributes.Normal;
                                            fInfo.Delete();
                                        }
                                        // The lookup runs again after the disk delete, and the
                                        // entry leaves the list only if it is still found.
                                        if (_SvcHelper.GetFile(ref sol, ref proj))
                                        {
                                            sol.ProjectFiles.Remove(proj);
                                        }
                                    }
                                }
                                else
                                {
                                    // A file the solution already lists is marked Matching with
                                    // the server copy's size and time. When the cached solution
                                    // lacks the file, the entry built from the message is appended
                                    // instead, so a check-in also brings in files the server did
                                    // not list.
                                    if (_SvcHelper.GetFile(ref sol, ref proj))
                                    {
                                        proj.FileStatus = CymeFenFileMgrFileStatus.Matching;
                                        if (fInfo.Exists)
                                        {
                                            proj.FileSize = fInfo.Length;
                                            proj.FileDateTime = fInfo.LastWriteTimeUtc;
                                        }
                                    }
                                    else
                                    {
                                        proj.FileStatus = CymeFenFileMgrFileStatus.Matching;
                                        if (fInfo.Exists)
                                        {
                                            proj.FileSize = fInfo.Length;
                                            proj.FileDateTime = fInfo.LastWriteTimeUtc;
                                        }
                                        sol.ProjectFiles.Add(proj);
                                    }
                                }
                            }

                            // The project file on disk is read as SI5Project and handed to
                            // _BusMgrSvc.CheckInProject with useXML set to true. The returned
                            // BMDBStatus supplies the solution's last-modified time. A missing or
                            // malformed file throws here and ends as a fault.
                            slnXMLIn = LoadProjectFromDisk(sol.ProjectFullFileName);
                            useXML = true;

                            bmSlnStatus = _BusMgrSvc.CheckInProject(slnXMLIn, sol.ProjectGUID, userId, userName, useXML);
                            sol.ProjectLastModDate = bmSlnStatus.LastSaveDateTime;
                            // Emptying machine, user and ID before SetSolutionCheckOutStatus
                            // leaves the checked-in solution with no owner. ServerName is reset to
                            // this server and Location to _FileLocation.
                            machineName = string.Empty;
                            userName = string.Empty;
                            userId = 0;
                            SetSolutionCheckOutStatus(ref sol, defCheckInStatus, solutionLastModDate, machineName, userName, _ServerName, userId);

                            // The solution is saved before the whole cache, and both only after
                            // _BusMgrSvc accepted the check-in. A check-in that throws earlier
                            // writes neither.
                            _SvcHelper.SaveSolution(sol);
                            _SvcHelper.SaveCache();
                            retVal = ConvertSolutionToMsg(sol);
                        }
                        else
                        {
                            // Reached when the cache shows the requester as owner but _BusMgrSvc
                            // does not. It is reported as a database exception, not as a
                            // check-in/out one.
                            returnMsg = String.Format("The project '{0}' is not checked out by this user: [{1}].", sol.ProjectName, userName);
                            throw new CymeFenFileMgrBMDatabaseException(returnMsg);
                        }
                    }
                    else
                    {
                        returnMsg = String.Format("The project '{0}' is checked out to another user: [{1}] on machine: [{2}]", sol.ProjectName, sol.User, sol.MachineName);
                        throw new CymeFenFileMgrCheckInOutException(returnMsg);
                    }
                }
                else
                {
                    // sol is rebuilt from the message because the failed GetSolution(ref sol) call
                    // can have changed it through the ref.
                    sol = ConvertMsgToSolution(SolutionMsg);

                    // Only files present on disk get Matching with their size and time. The rest
                    // keep what the message sent, and no file is added or removed here.
                    foreach (ProjectFile file in sol.ProjectFiles)
                    {
                        proj = file;

                        fInfo = new FileInfo(proj.FileFullName);
                        if (fInfo.Exists)
                        {
                            proj.FileStatus = CymeFenFileMgrFileStatus.Matching;
                            proj.FileDateTime = fInfo.LastWriteTimeUtc;
                            proj.FileSize = fInfo.Length;
                        }
                    }

                    slnXMLIn = LoadProjectFromDisk(sol.ProjectFullFileName);

                    // The project is registered with _BusMgrSvc first and its status read back, so
                    // the new cache entry can take its last-save time and ProjectUniqueID from
                    // there.
                    _BusMgrSvc.AddProject(slnXMLIn, userId, userName);
                    BMDBStatus bmSlnStatus = _BusMgrSvc.GetStatus(solutionGUID, userId, userName);
                    machineName = string.Empty;
                    userName = string.Empty;
                    userId = 0;
                    SetSolutionCheckOutStatus(ref sol, defCheckInStatus, solutionLastModDate, machineName, userName, _ServerName, userId);
                    sol.ProjectLastModDate = bmSlnStatus.LastSaveDateTime;
                    sol.ProjectUniqueId = bmSlnStatus.ProjectUniqueID;
                    // If AddSolution returns false, retVal stays the empty message created at the
                    // top, yet the solution and the cache are still saved below.
                    if (_SvcHelper.AddSolution(ref sol))
                    {
                        retVal = ConvertSolutionToMsg(sol);
                    }

                    _SvcHelper.SaveSolution(sol);
                    _SvcHelper.SaveCache();
                }
            }
            catch (CymeFenFileMgrCheckInOutException ex)
            {
                // Every catch clause in this method wraps the exception the same way, so the fault
                // looks alike whichever type was caught.
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMDatabaseException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            retVal.ReturnCode = returnCode;
            retVal.ReturnMsg = returnMsg;
            retVal.ReturnException = returnException;

            return retVal;
        }

        /// <summary>
        /// Copies the message's descriptive fields onto an existing solution in place. Unlike
        /// ConvertMsgToSolution it leaves CheckOutDate, CheckOutStatus, CreatedByID, User, UserId
        /// and ProjectFiles alone, so the caller's own ownership step and file loop decide those.
        /// </summary>
        private void SyncSolutionMsgToSolution(ref ProjectSolution Solution, ProjectSolutionMsg SolutionMsg)
        {
            Solution.Archived = SolutionMsg.Archived;
            Solution.ClientName = SolutionMsg.ClientName;
            Solution.Designer = SolutionMsg.Designer;
            Solution.Location = SolutionMsg.Location;
            Solution.MachineName = SolutionMsg.MachineName;
            Solution.Owner = SolutionMsg.Owner;
            Solution.ProjectCreateDate = SolutionMsg.ProjectCreateDate;
            Solution.ProjectFileName = SolutionMsg.ProjectFileName;
            Solution.ProjectFolder = SolutionMsg.ProjectFolder;
            Solution.ProjectGUID = SolutionMsg.ProjectGUID;
            Solution.ProjectLastModDate = SolutionMsg.ProjectLastModDate;
            Solution.ProjectManager = SolutionMsg.ProjectManager;
            Solution.ProjectName = SolutionMsg.ProjectName;
            Solution.ProjectNumber = SolutionMsg.ProjectNumber;
            Solution.ProjectRootFolder = _ProjectRootFolder;
            Solution.ProjectStatus = SolutionMsg.ProjectStatus;
            Solution.ProjectUniqueId = SolutionMsg.ProjectUniqueId;
            Solution.Revision = SolutionMsg.Revision;
            Solution.SalesRep = SolutionMsg.SalesRep;
            Solution.ServerName = SolutionMsg.ServerName;
            Solution.SolutionFileName = SolutionMsg.SolutionFileName;
            Solution.SolutionGUID = SolutionMsg.SolutionGUID;
            Solution.TotInstalledPrice = SolutionMsg.TotInstalledPrice;
        }

        public ProjectSolutionMsg CheckOutSolution(ProjectSolutionMsg SolutionMsg)
        {
            // Like GetFile, every call ends in a fault with the fixed upgrade message.
            // CheckOutSolution2 does the check-out.
            Exception t = new Exception("Your server has been upgraded to SP3 or later. You must upgrade to SP3 or later.");
            ExceptionDetail ex2 = new ExceptionDetail(t);
            throw new FaultException<ExceptionDetail>(ex2, "Your server has been upgraded to SP3 or later. You must upgrade to SP3 or later.");
        }

        public ProjectSolutionMsg CheckOutSolution2(ProjectSolutionMsg SolutionMsg)
        {
            ProjectSolutionMsg retVal = new ProjectSolutionMsg();
            ProjectSolution sol;
            ProjectFile proj;
            SI5Project prjXML;
            FileInfo fInfo;
            int returnCode = 0;
            string returnMsg = string.Empty;
            string returnException = string.Empty;
            DateTime solutionCheckOutDate = DateTime.Now;
            string machineName;
            string userName;
            int userId;
            string solutionGUID;
            BMDBStatus bmProjStatus;

            try
            {
                // These reads sit inside the try, so here a null SolutionMsg ends as a fault.
                machineName = SolutionMsg.MachineName;
                userName = SolutionMsg.User;
                userId = (int)SolutionMsg.UserId;
                solutionGUID = SolutionMsg.ProjectGUID;
                sol = ConvertMsgToSolution(SolutionMsg);
                if (_SvcHelper.GetSolution(ref sol))
                {
                    // A cached status equal to _DefaultCheckOutStatus (CheckedOutToMe) means the
                    // solution is already held, whoever holds it. The reply names the cached user.
                    if (sol.CheckOutStatus == _DefaultCheckOutStatus)
                    {
                        returnCode = 400;
                        returnMsg = String.Format("The project '{0}' is already checked out by user '{1}'.", SolutionMsg.ProjectName, sol.User);
                        returnException = "CymeFenFileMgrCheckInOutException";
                        throw new CymeFenFileMgrCheckInOutException(returnMsg);
                    }
                    else
                    {
                        // Even when the cache shows the solution free, a project that _BusMgrSvc
                        // reports as checked out is refused. Example: cache status Checked with
                        // BMDBStatus.CheckedOut true takes the 500 path.
                        bmProjStatus = _BusMgrSvc.GetStatus(solutionGUID, userId, userName);
                        if (bmProjStatus.CheckedOut == true)
                        {
                            returnCode = 500;
                            returnMsg = String.Format("The project '{0}' checked out in LANSync database to user ID: [{1}] Name: [{2}].", SolutionMsg.ProjectName, userId, userName);
                            returnException = "CymeFenFileMgrBMException";
                            throw new CymeFenFileMgrBMException(returnMsg);
                        }
                        else
                        {
                            prjXML = null;
                            // CheckOutProject receives the cached ProjectLastModDate and can fill
                            // prjXML and bmProjStatus through the refs. prjXML starts null, so a
                            // null afterwards means no project XML came back and the disk file is
                            // left alone.
                            if (_BusMgrSvc.CheckOutProject(ref prjXML, ref bmProjStatus, solutionGUID, userId, userName, sol.ProjectLastModDate))
                            {
                                if (prjXML != null)
                                {
                                    // The returned XML overwrites the project file at
                                    // ProjectFullFileName. SetSolutionProjectProperties runs after
                                    // the write, so anything it reads from that file sees the new
                                    // contents.
                                    SaveProjectToDisk(prjXML, sol.ProjectFullFileName);
                                    _SvcHelper.SetSolutionProjectProperties(ref sol);
                                }

                                // bmProjStatus is the status as CheckOutProject left it through
                                // the ref, which can differ from the one GetStatus returned above.
                                sol.ProjectLastModDate = bmProjStatus.LastSaveDateTime;

                                // Refreshes size and time for files present on disk and sets them
                                // to _DefaultFileStatus, which is Matching unless changed through
                                // DefaultFileStatus. Missing files keep their cached values.
                                foreach (ProjectFile file in sol.ProjectFiles)
                                {
                                    proj = file;
                                    fInfo = new FileInfo(proj.FileFullName);
                                    if (fInfo.Exists)
                                    {
                                        proj.FileStatus = _DefaultFileStatus;
                                        proj.FileDateTime = fInfo.LastWriteTimeUtc;
                                        proj.FileSize = fInfo.Length;
                                    }
                                }

                                // The solution now records the requesting user, machine and ID,
                                // the call time as check-out date, and this server's name.
                                SetSolutionCheckOutStatus(ref sol, CymeFenFileMgrCheckoutStatus.CheckedOutToMe, solutionCheckOutDate, machineName, userName, _ServerName, userId);
                                _SvcHelper.SaveSolution(sol);
                                _SvcHelper.SaveCache();
                                retVal = ConvertSolutionToMsg(sol);
                            }
                            else
                            {
                                // A false return from CheckOutProject ends the call before
                                // anything is saved or written to disk.
                                returnCode = 501;
                                returnMsg = String.Format("The project '{0}' could not be checked out into the LANSync database.", SolutionMsg.ProjectName);
                                returnException = "CymeFenFileMgrBMException";
                                throw new CymeFenFileMgrBMException(returnMsg);
                            }
                        }
                    }
                }
                else
                {
                    returnCode = 100;
                    returnMsg = String.Format("Project '{0}' not found in cache.", SolutionMsg.ProjectName);
                    returnException = "CymeFenSolutionException";
                    throw new Common.CymeFenSolutionException(returnMsg);
                }
            }
            catch (CymeFenFileMgrServerException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCacheException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCheckInOutException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMDatabaseException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            retVal.ReturnCode = returnCode;
            retVal.ReturnMsg = returnMsg;
            retVal.ReturnException = returnException;

            return retVal;
        }

        public ProjectSolutionMsg UndoCheckOutSolution(ProjectSolutionMsg SolutionMsg, bool AdminOverRide)
        {
            ProjectSolutionMsg retVal = new ProjectSolutionMsg();
            ProjectSolution sol;
            ProjectFile proj;
            FileInfo fInfo;
            int returnCode = 0;
            string returnMsg = string.Empty;
            returnMsg = string.Empty;
            string returnException = string.Empty;
            DateTime solutionCheckOutDate = DateTime.Now;
            string machineName;
            string userName = (string)SolutionMsg.User;
            int userId = (int)SolutionMsg.UserId;
            machineName = SolutionMsg.MachineName;

            try
            {
                sol = ConvertMsgToSolution(SolutionMsg);
                if (_SvcHelper.GetSolution(ref sol))
                {
                    // Without AdminOverRide, the request is refused only when both the user ID and
                    // the machine name differ from the cached owner. Example: the same user ID
                    // from another machine passes, and so does another user on the owner's
                    // machine.
                    if ((!(AdminOverRide)) && ((sol.UserId != userId) && (sol.MachineName != machineName)))
                    {
                        returnCode = 400;
                        returnMsg = String.Format("The project '{0}' is checked out to another user: [{1}] on machine: [{2}]", sol.ProjectName, sol.User, sol.MachineName);
                        returnException = "CymeFenFileMgrCheckInOutException";
                        throw new CymeFenFileMgrCheckInOutException(returnMsg);
                    }
                    else
                    {
                        // File details are refreshed from disk before the _BusMgrSvc check. The
                        // refreshed values reach the saved cache only when the undo goes ahead.
                        foreach (ProjectFile file in sol.ProjectFiles)
                        {
                            proj = file;
                            fInfo = new FileInfo(proj.FileFullName);
                            if (fInfo.Exists)
                            {
                                proj.FileStatus = _DefaultFileStatus;
                                proj.FileDateTime = fInfo.LastWriteTimeUtc;
                                proj.FileSize = fInfo.Length;
                            }
                        }
                        BMDBStatus bmProjStatus = _BusMgrSvc.GetStatus(sol.ProjectGUID, userId, userName);
                        // AdminOverRide skips the _BusMgrSvc ownership test as well. Otherwise the
                        // store must show the project checked out to this user ID.
                        if (AdminOverRide || (bmProjStatus.CheckedOut == true && bmProjStatus.CheckOutUserId == userId))
                        {
                            // After _BusMgrSvc undoes its check-out, the cache entry loses its
                            // owner, is set to Checked with the call time, and is saved with the
                            // cache.
                            _BusMgrSvc.UndoCheckOutProject(sol.ProjectGUID, userId, userName);
                            machineName = string.Empty;
                            userName = string.Empty;
                            userId = 0;
                            SetSolutionCheckOutStatus(ref sol, CymeFenFileMgrCheckoutStatus.Checked, solutionCheckOutDate, machineName, userName, _ServerName, userId);

                            _SvcHelper.SaveSolution(sol);
                            _SvcHelper.SaveCache();
                            retVal = ConvertSolutionToMsg(sol);
                        }
                        else
                        {
                            retVal = ConvertSolutionToMsg(sol);
                            returnCode = 500;
                            returnMsg = String.Format("The project '{0}' is checked out to user Id: [{1}] Name: [{2}] in LANSync database.", SolutionMsg.ProjectName, userId, userName);
                            returnException = "CymeFenFileMgrBMException";
                            throw new CymeFenFileMgrBMException(returnMsg);
                        }
                    }
                }
                else
                {
                    returnCode = 100;
                    returnMsg = String.Format("Solution not found for: {0}.", SolutionMsg.ProjectFileName);
                    returnException = "CymeFenSolutionException";
                    throw new Common.CymeFenSolutionException(returnMsg);
                }
            }
            catch (CymeFenFileMgrServerException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCacheException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCheckInOutException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMDatabaseException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            retVal.ReturnCode = returnCode;
            retVal.ReturnMsg = returnMsg;
            retVal.ReturnException = returnException;

            return retVal;
        }

        public bool DeleteProject(ProjectSolutionMsg SolutionMsg)
        {
            ProjectSolution sol;
            FileInfo fi;
            bool retVal = false;
            string machineName, userName;
            DateTime deleteDate;
            DirectoryInfo deleteDir;
            string deleteDirName;
            FileInfo deleteFileTo;
            FileInfo deleteFileFrom;
            string deleteLog;
            DirectoryInfo projFolder;
            string projFolderName;
            StreamWriter sw;

            // One time stamp is taken up front and reused for the archive folder name and the log
            // entry, so both show the same moment.
            deleteDate = DateTime.Now;
            userName = (string)SolutionMsg.User;
            machineName = SolutionMsg.MachineName;

            try
            {
                sol = ConvertMsgToSolution(SolutionMsg);
                if (_SvcHelper.GetSolution(ref sol))
                {
                    // The solution is removed from the cache before any file is moved or
                    // _BusMgrSvc is called. A failure further down therefore happens with the
                    // cache entry already gone.
                    _SvcHelper.RemoveSolution(ref sol, true);

                    // All deleted projects share one _Deleted folder directly under the configured
                    // project root, created on first use and then marked hidden.
                    deleteDir = new DirectoryInfo(Path.Combine(_ProjectRootFolder, DELETEDFOLDER));
                    if (!deleteDir.Exists)
                    {
                        Directory.CreateDirectory(deleteDir.FullName);
                        // Mono keeps the state that Exists read above until the object is refreshed.
                        deleteDir.Refresh();
                        deleteDir.Attributes = FileAttributes.Hidden;
                    }

                    // delete the .dts file
                    projFolderName = _SvcHelper.BuildFileName(sol.ProjectRootFolder, sol.ProjectFolder, Path.ChangeExtension(sol.ProjectFileName, ".dts"));
                    // The .dts file next to the project file is deleted outright, not archived.
                    // Its attributes are cleared first so a read-only copy can be removed.
                    fi = new FileInfo(projFolderName);
                    if (fi.Exists)
                    {
                        fi.Attributes = FileAttributes.Normal;
                        fi.Delete();
                    }

                    // The archive folder name is the project name plus the time as
                    // month_day_year_hour_minute_second. Example: project Alpha deleted at
                    // 15:05:09 gives a name ending in _03_05_09, because hh is the 12-hour hour
                    // with no AM/PM part. A deletion twelve hours later on the same day gets the
                    // same name.
                    deleteDirName = string.Format("{0}_{1}", sol.ProjectName, deleteDate.ToString("MM_dd_yyyy_hh_mm_ss"));
                    // Only this name is capped at 255 characters; the full path built next can
                    // still be longer.
                    if (deleteDirName.Length > 255)
                    {
                        deleteDirName = deleteDirName.Substring(0, 255);
                    }
                    deleteDirName = Path.Combine(deleteDir.FullName, deleteDirName);
                    // An existing folder of that name is reused, so deletions with the same name
                    // and time stamp share one folder.
                    if (!Directory.Exists(deleteDirName))
                    {
                        Directory.CreateDirectory(deleteDirName);
                    }

                    // Files are moved flat into the archive folder under their file name alone. A
                    // file already there with that name is deleted first, so of two project files
                    // with equal names in different subfolders only the last one moved survives.
                    // Files missing on disk are skipped.
                    foreach (ProjectFile file in sol.ProjectFiles)
                    {
                        deleteFileFrom = new FileInfo(file.FileFullName);
                        if (deleteFileFrom.Exists)
                        {
                            deleteFileTo = new FileInfo(Path.Combine(deleteDirName, deleteFileFrom.Name));
                            if (deleteFileTo.Exists)
                            {
                                deleteFileTo.Delete();
                            }
                            deleteFileFrom.MoveTo(deleteFileTo.FullName);
                        }
                    }

                    projFolderName = _SvcHelper.BuildFileName(sol.ProjectRootFolder, sol.ProjectFolder, string.Empty);
                    // BuildFileName is called with an empty file name to get the project folder
                    // path. The folder is deleted only when no files and no subfolders remain
                    // after the moves.
                    projFolder = new DirectoryInfo(projFolderName);
                    if (projFolder.Exists)
                    {
                        // Clearing the attributes first lets a read-only folder be deleted.
                        projFolder.Attributes = FileAttributes.Normal;
                        if (projFolder.GetDirectories().Length == 0 && projFolder.GetFiles().Length == 0)
                        {
                            projFolder.Delete();
                        }
                    }

                    // The result of _BusMgrSvc.RemoveProject becomes the method's result. The log
                    // entry is written only when it is true, so a false return leaves the files
                    // archived but nothing logged.
                    retVal = _BusMgrSvc.RemoveProject(sol.ProjectGUID);
                    if (retVal == true)
                    {
                        deleteLog = Path.Combine(deleteDir.FullName, LOGFILE);
                        // File.AppendText creates DeletedProjects.log on first use and appends
                        // after that. Each entry is a block between star lines, with long date and
                        // time patterns from the server's current culture.
                        sw = File.AppendText(deleteLog);
                        sw.WriteLine("****************************************************************");
                        sw.WriteLine(string.Format("Deleted On: {0} {1}", deleteDate.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.LongDatePattern), deleteDate.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern)));
                        sw.WriteLine(string.Format("Deleted By: {0}", userName));
                        sw.WriteLine(string.Format("Machine Name: {0}", machineName));
                        sw.WriteLine(string.Format("Project Name: {0}", sol.ProjectName));
                        sw.WriteLine(string.Format("Project Folder: {0}", sol.ProjectFolder));
                        sw.WriteLine("****************************************************************" + Environment.NewLine);
                        sw.Close();
                    }
                }
                else
                {
                    retVal = true; // project not part of the server base
                }
            }
            catch (CymeFenFileMgrServerException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCacheException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCheckInOutException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMDatabaseException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            return retVal;
        }

        public ServerStatusMsg BuildCacheBySolutions(bool CacheSave, bool UpdateFiles)
        {
            ServerStatusMsg retVal;

            try
            {
                // Both flags go straight to the helper. Once it returns, the reply is a fresh
                // status snapshot, so its cache status reflects the rebuild.
                _SvcHelper.BuildCacheBySolutions(CacheSave, UpdateFiles);
            }
            catch (IOException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCheckInOutException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMDatabaseException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }

            retVal = BuildServerStatus();

            return retVal;
        }

        public ServerStatusMsg BuildCacheByProjects(bool ReplaceSolution, string MachineName, string UserName, CymeFenFileMgrServerFileStatus FileStatus, CymeFenFileMgrServerCheckoutStatus CheckOutStatus, bool SaveCache, bool RefreshSolution)
        {
            ServerStatusMsg retVal;
            // The server-facing enums are cast to the internal ones by numeric value. Each pair
            // must keep the same member values, or a status would silently map to the wrong
            // member.
            CymeFenFileMgrFileStatus defaultFileStatus = (CymeFenFileMgrFileStatus)FileStatus;
            try
            {
                // The last argument, named RefreshSolution here, fills the slot the constructor
                // fills with updateFiles. ReplaceSolution fills the slot of the constructor's
                // refreshSolution.
                _SvcHelper.BuildCacheByProjects(ReplaceSolution, MachineName, UserName, defaultFileStatus, (CymeFenFileMgrCheckoutStatus)CheckOutStatus, SaveCache, RefreshSolution);
            }
            catch (IOException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCheckInOutException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMDatabaseException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }

            retVal = BuildServerStatus();

            return retVal;
        }

        public ServerStatusMsg ClearCache()
        {
            ServerStatusMsg retVal;

            try
            {
                // The reply reads the helper's cache status after ClearCache has run.
                _SvcHelper.ClearCache();
            }
            catch (IOException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCheckInOutException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMDatabaseException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }

            retVal = BuildServerStatus();

            return retVal;
        }

        public ServerStatusMsg GetServerStatus()
        {
            try
            {
                // Only builds the snapshot and does no cache work; the single catch wraps any
                // failure.
                return BuildServerStatus();
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
        }

        public XmlDocument GetConfiguration()
        {
            XmlDocument retVal = new XmlDocument();
            // With XmlResolver set to null, external resources that the document refers to, such
            // as a DTD, are not fetched while loading.
            retVal.XmlResolver = null;

            try
            {
                // _ConfigurationFileName comes from the settings file in the constructor, and the
                // loaded document is returned whole.
                retVal.Load(_ConfigurationFileName);
            }
            catch (IOException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCheckInOutException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMDatabaseException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }

            return retVal;
        }

        public ServerStatusMsg LoadCache()
        {
            ServerStatusMsg retVal;

            try
            {
                // Reloads the saved cache without calling UpdateCache, so here, unlike in the
                // constructor, entries are not rechecked against disk.
                _SvcHelper.LoadCache();
            }
            catch (IOException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCheckInOutException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMDatabaseException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }

            retVal = BuildServerStatus();

            return retVal;
        }

        public ServerStatusMsg SaveCache()
        {
            ServerStatusMsg retVal;

            try
            {
                // This is the same helper call that check-in, check-out and undo make after saving
                // a solution. Here it is wrapped and followed by a status snapshot.
                _SvcHelper.SaveCache();
            }
            catch (IOException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCheckInOutException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMDatabaseException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }

            retVal = BuildServerStatus();

            return retVal;
        }

        public ServerStatusMsg UpdateCache(bool CacheSave, bool UpdateFiles)
        {
            ServerStatusMsg retVal;

            try
            {
                // Both flags pass straight to the helper; the constructor makes the same call with
                // both set to true.
                _SvcHelper.UpdateCache(CacheSave, UpdateFiles);
            }
            catch (IOException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrCheckInOutException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenSolutionException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (CymeFenFileMgrBMDatabaseException ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionDetail ex2 = new ExceptionDetail(ex);
                throw new FaultException<ExceptionDetail>(ex2, ex.Message);
            }

            retVal = BuildServerStatus();

            return retVal;
        }

        #endregion Public Methods

        #region Private Methods

        // private methods of the service

        private ServerStatusMsg BuildServerStatus()
        {
            // Status is always OnLine and the version string is fixed, because nothing here probes
            // the server. Only the cache status and the date change between calls.
            var retVal = new ServerStatusMsg();

            // The helper's cache status is cast to the server enum by numeric value, so the two
            // enums must stay aligned.
            retVal.CacheStatus = (CymeFenFileMgrServerCacheStatus)_SvcHelper.CacheStatus;
            retVal.ServerName = _ServerName;
            retVal.ServerShare = _ServerShare;
            retVal.Status = CymeFenFileMgrServerStatus.OnLine;
            retVal.StatusDate = DateTime.Now;
            retVal.ServerVersion = "5.2";

            return retVal;
        }

        private ProjectSolutionMsg ConvertSolutionToMsg(ProjectSolution Solution)
        {
            // Copies every field and converts the files in list order. The return fields are reset
            // to 0 and empty, and the public methods overwrite them on success. CheckOutStatus is
            // cast by numeric value.
            var retVal = new ProjectSolutionMsg();

            retVal.Archived = Solution.Archived;
            retVal.CheckOutDate = Solution.CheckOutDate;
            retVal.CheckOutStatus = (CymeFenFileMgrServerCheckoutStatus)Solution.CheckOutStatus;
            retVal.ClientName = Solution.ClientName;
            retVal.CreatedByID = Solution.CreatedByID;
            retVal.Designer = Solution.Designer;
            retVal.Location = Solution.Location;
            retVal.MachineName = Solution.MachineName;
            retVal.Owner = Solution.Owner;
            retVal.ProjectCreateDate = Solution.ProjectCreateDate;
            retVal.ProjectFileName = Solution.ProjectFileName;
            ProjectFileMsg projMsg;
            BindingList<ProjectFile> files = Solution.ProjectFiles;
            foreach (ProjectFile file in files)
            {
                projMsg = ConvertProjectFileToMsg(file);
                retVal.ProjectFiles.Add(projMsg);
            }
            retVal.ProjectFolder = Solution.ProjectFolder;
            retVal.ProjectGUID = Solution.ProjectGUID;
            retVal.ProjectManager = Solution.ProjectManager;
            retVal.ProjectLastModDate = Solution.ProjectLastModDate;
            retVal.ProjectName = Solution.ProjectName;
            retVal.ProjectNumber = Solution.ProjectNumber;
            retVal.ProjectRootFolder = Solution.ProjectRootFolder;
            retVal.ProjectStatus = Solution.ProjectStatus;
            retVal.ProjectUniqueId = Solution.ProjectUniqueId;
            retVal.Revision = Solution.Revision;
            retVal.SalesRep = Solution.SalesRep;
            retVal.ServerName = Solution.ServerName;
            retVal.SolutionFileName = Solution.SolutionFileName;
            retVal.SolutionGUID = Solution.SolutionGUID;
            retVal.TotInstalledPrice = Solution.TotInstalledPrice;
            retVal.User = Solution.User;
            retVal.UserId = Solution.UserId;
            retVal.ReturnCode = 0;
            retVal.ReturnException = string.Empty;
            retVal.ReturnMsg = string.Empty;

            return retVal;
        }

        private ProjectSolution ConvertMsgToSolution(ProjectSolutionMsg SolutionMsg)
        {
            var retVal = new ProjectSolution();

            retVal.Archived = SolutionMsg.Archived;
            retVal.CheckOutDate = SolutionMsg.CheckOutDate;
            retVal.CheckOutStatus = (CymeFenFileMgrCheckoutStatus)SolutionMsg.CheckOutStatus;
            retVal.ClientName = SolutionMsg.ClientName;
            retVal.CreatedByID = SolutionMsg.CreatedByID;
            retVal.Designer = SolutionMsg.Designer;
            retVal.Location = SolutionMsg.Location;
            retVal.MachineName = SolutionMsg.MachineName;
            retVal.Owner = SolutionMsg.Owner;
            retVal.ProjectCreateDate = SolutionMsg.ProjectCreateDate;
            retVal.ProjectFileName = SolutionMsg.ProjectFileName;
            retVal.ProjectFolder = SolutionMsg.ProjectFolder;
            retVal.ProjectGUID = SolutionMsg.ProjectGUID;
            retVal.ProjectManager = SolutionMsg.ProjectManager;
            retVal.ProjectLastModDate = SolutionMsg.ProjectLastModDate;
            retVal.ProjectName = SolutionMsg.ProjectName;
            retVal.ProjectNumber = SolutionMsg.ProjectNumber;
            // The client's ProjectRootFolder is ignored and every converted solution gets the
            // server's root, so paths built from it point into the server's folders.
            retVal.ProjectRootFolder = _ProjectRootFolder;
            retVal.ProjectStatus = SolutionMsg.ProjectStatus;
            retVal.ProjectUniqueId = SolutionMsg.ProjectUniqueId;
            retVal.Revision = SolutionMsg.Revision;
            retVal.SalesRep = SolutionMsg.SalesRep;
            retVal.ServerName = SolutionMsg.ServerName;
            retVal.SolutionFileName = SolutionMsg.SolutionFileName;
            retVal.SolutionGUID = SolutionMsg.SolutionGUID;
            retVal.TotInstalledPrice = SolutionMsg.TotInstalledPrice;
            retVal.User = SolutionMsg.User;
            retVal.UserId = SolutionMsg.UserId;
            ProjectFile file;
            List<ProjectFileMsg> files = SolutionMsg.ProjectFiles;
            // A null file entry in the message becomes a null entry in the solution's list,
            // because ConvertProjectFileMsgToFile returns null for null input.
            foreach (ProjectFileMsg fileMsg in files)
            {
                file = ConvertProjectFileMsgToFile(fileMsg);
                retVal.ProjectFiles.Add(file);
            }

            return retVal;
        }

        private ProjectFileMsg ConvertProjectFileToMsg(ProjectFile ProjectFile)
        {
            ProjectFileMsg retVal = null;

            // A null file gives a null message rather than an exception, and ConvertSolutionToMsg
            // adds that null to its list unchanged.
            if (ProjectFile != null)
            {
                retVal = new ProjectFileMsg();
                retVal.FileDateTime = ProjectFile.FileDateTime;
                retVal.FileGUID = ProjectFile.FileGUID;
                retVal.FileName = ProjectFile.FileName;
                retVal.FileSize = ProjectFile.FileSize;
                retVal.FileStatus = (CymeFenFileMgrServerFileStatus)ProjectFile.FileStatus;
                retVal.FileType = ProjectFile.FileType;
                retVal.ProjectFolder = ProjectFile.ProjectFolder;
                retVal.ProjectRootFolder = ProjectFile.ProjectRootFolder;
                retVal.SolutionGUID = ProjectFile.SolutionGUID;
            }
            return retVal;
        }

        private ProjectFile ConvertProjectFileMsgToFile(ProjectFileMsg FileMsg)
        {
            ProjectFile retVal = null;

            if (FileMsg != null)
            {
                retVal = new ProjectFile();
                retVal.FileDateTime = FileMsg.FileDateTime;
                retVal.FileGUID = FileMsg.FileGUID;
                retVal.FileName = FileMsg.FileName;
                retVal.FileSize = FileMsg.FileSize;
                retVal.FileStatus = (CymeFenFileMgrFileStatus)FileMsg.FileStatus;
                retVal.FileType = FileMsg.FileType;
                retVal.ProjectFolder = FileMsg.ProjectFolder;
                // As for solutions, the client's file root is replaced by the server's.
                retVal.ProjectRootFolder = _ProjectRootFolder;
                retVal.SolutionGUID = FileMsg.SolutionGUID;
            }

            return retVal;
        }

        /// <summary>
        /// Writes all the ownership fields in one place. Location always becomes the service's
        /// _FileLocation whatever the caller had, and callers pass empty names with ID 0 to mark a
        /// solution as having no owner.
        /// </summary>
        private void SetSolutionCheckOutStatus(ref ProjectSolution Solution, CymeFenFileMgrCheckoutStatus CheckOutStatus, DateTime CheckOutDate, string MachineName, string UserName, string ServerName, int UserID)
        {
            Solution.CheckOutDate = CheckOutDate;
            Solution.CheckOutStatus = CheckOutStatus;
            Solution.Location = _FileLocation;
            Solution.MachineName = MachineName;
            Solution.ServerName = ServerName;
            Solution.User = UserName;
            Solution.UserId = UserID;
        }

        private void GetSolutionCheckOutStatus(ref CymeFenFileMgrCheckoutStatus CheckOutStatus, ref DateTime CheckOutDate, ProjectSolution Solution, ProjectSolutionMsg SolutionMsg)
        {
            // Turns the client's reported status into the internal enum, and the date always comes
            // from the message. SolutionCheckedOutToMe becomes CheckedOutToMe, and NotCheckedOut
            // from location LOCAL becomes CheckedInFromMe. Anything else is cast by numeric value.
            if (SolutionMsg.CheckOutStatus == CymeFenFileMgrServerCheckoutStatus.SolutionCheckedOutToMe)
            {
                CheckOutStatus = CymeFenFileMgrCheckoutStatus.CheckedOutToMe;
                CheckOutDate = SolutionMsg.CheckOutDate;
            }
            else if (SolutionMsg.CheckOutStatus == CymeFenFileMgrServerCheckoutStatus.NotCheckedOut && SolutionMsg.Location == FILE_LOCAL)
            {
                // The location test is an exact, case-sensitive match against FILE_LOCAL, so
                // "local" in another case falls through to the plain cast.
                CheckOutStatus = CymeFenFileMgrCheckoutStatus.CheckedInFromMe;
                CheckOutDate = SolutionMsg.CheckOutDate;
            }
            else
            {
                CheckOutStatus = (CymeFenFileMgrCheckoutStatus)SolutionMsg.CheckOutStatus;
                CheckOutDate = SolutionMsg.CheckOutDate;
            }
        }

        private void SaveProjectToDisk(SI5Project Project, string FileName)
        {
            // Serializes the project as XML with fixed dtp and xsi prefixes. This StreamWriter
            // constructor truncates an existing file, so the previous project file is replaced,
            // not appended to.
            XmlSerializer xs = new XmlSerializer(typeof(SI5Project));
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("dtp", "http://www.vendor.example/schemas/SI5/Project");
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");

            TextWriter tw = new StreamWriter(FileName);
            xs.Serialize(tw, Project, ns);
            tw.Close();
            tw.Dispose();
        }

        private SI5Project LoadProjectFromDisk(string ProjectDTLFileName)
        {
            SI5Project retVal;
            // Reads the whole file back as SI5Project, and the using block closes the reader even
            // when deserialization fails. A missing file raises FileNotFoundException, and
            // malformed XML makes XmlSerializer throw InvalidOperationException.
            XmlSerializer xs = new XmlSerializer(typeof(SI5Project));
            using (TextReader tr = new StreamReader(ProjectDTLFileName))
            {
                retVal = (SI5Project)xs.Deserialize(tr);
            }

            return retVal;
        }

        #endregion Private Methods

        #region Private Constants

        // private constants for the service

        private const string FILE_LOCAL = "LOCAL";
        private const string SERVER_NAME = "TESTSERVER";
        /// <summary>
        /// Folder under the project root that receives the archived files of deleted projects and
        /// holds the deletion log.
        /// </summary>
        private const string DELETEDFOLDER = "_Deleted";
        /// <summary>
        /// Log file inside the _Deleted folder; DeleteProject appends one entry per deletion that
        /// _BusMgrSvc confirmed.
        /// </summary>
        private const string LOGFILE = "DeletedProjects.log";

        #endregion Private Constants

        #region Private Data Fields

        // private data fields of the service

        private string _CacheFileName;
        private CymeFenFileMgrCacheLocation _CacheLocation;
        private string _ConfigurationFileName;
        private CymeFenFileMgrFileStatus _DefaultFileStatus;
        private CymeFenFileMgrCheckoutStatus _DefaultCheckInStatus;
        /// <summary>
        /// Compared with the cached status in CheckOutSolution2 to detect a solution that is
        /// already checked out.
        /// </summary>
        private CymeFenFileMgrCheckoutStatus _DefaultCheckOutStatus;
        private CymeFenFileMgrCheckOutMode _FileCheckOutMode;
        private string _FileLocation;
        private string _MachineName;
        private string _ProjectRootFolder;
        private string _ServerName;
        /// <summary>
        /// Reported in every status snapshot and set once, from the project root, in the
        /// constructor.
        /// </summary>
        private string _ServerShare;
        /// <summary>
        /// Owns the solution cache: every lookup, save, rebuild and cache status goes through it,
        /// and the finalizer saves it.
        /// </summary>
        private SvcHelper _SvcHelper;
        private string _UserName;
        /// <summary>
        /// Supplies the BMDBStatus that check-in, check-out, undo and delete compare with the
        /// cache, and receives the changes those operations make.
        /// </summary>
        private BusMgrSvc _BusMgrSvc;

        #endregion Private Data Fields
    }
}
