using System;
using System.Linq;
using CymeFen.SystemIntegrator.Common;
using CymeFen.SystemIntegrator.Persistence;
using CymeFen.SystemIntegrator.FileMgr.Server.Properties;
using CymeFen.SystemIntegrator.FileMgr.Common;

namespace CymeFen.SystemIntegrator.FileMgr.Server
{
	/// <summary>
	/// Provides a service for performing interaction with the SI5 database 
	/// business manager schema.
	/// </summary>
	public class BusMgrSvc
	{
		private string _BMConnString;
		private BizMgrDBProjectFactory _BMDBProjectFact;
		private BMDBStatus		_BMDBStatus;

		public BusMgrSvc()
		{
			//Configure the database connection
			_BMConnString = CymeFen.SystemIntegrator.FileMgr.Server.Properties.Settings.Default.CymeFenProjects50ConnectionString;
			_BMDBProjectFact = new BizMgrDBProjectFactory();
		}

		/// <summary>
		/// Adds a new project definition to the DSI database
		/// </summary>
		/// <param name="Project"></param>
		public BMDBStatus AddProject( SI5Project Project, int UserID, string UserName )
		{
			BMDBStatus Status = new BMDBStatus();
			try
			{
				_BMDBProjectFact = new BizMgrDBProjectFactory(UserID, UserName);
				_BMDBProjectFact.PopulateBizMgrDB(_BMConnString, Project);
				// Status is read while the user's factory is still open, then the factory is
				// disposed and the field cleared.
				Status = this.GetStatus(Project.ProjectGuid, UserID, UserName);
				_BMDBProjectFact.Dispose();
				_BMDBProjectFact = null;
			}
			catch (Exception ex)
			{
				// A failed add disposes the factory too before the field is cleared.
				releaseFactory();
				// Only the message text is kept; the original exception is not attached as the
				// inner exception.
				throw new CymeFenFileMgrBMDatabaseException(String.Format("AddProject: [{0}] ", ex.Message));
			}
			return Status;
		}
		/// <summary>
		/// Checks-in an existing project to the BM database. Optionally may update
		/// the project definition.
		/// </summary>
		/// <returns>
		/// BMDBStatus  See BMDBStatus for more information.
		/// </returns>
		public BMDBStatus CheckInProject(SI5Project Project, string ProjectGUID, int CheckOutUserId, string CheckOutUserName, bool UpdateProject)
		{
			BMDBStatus Status;
			try
			{
				_BMDBProjectFact = new BizMgrDBProjectFactory(CheckOutUserId, CheckOutUserName);
				if( UpdateProject )
				{
					// When the project is checked out the project file is not saved.
					// The most recent design can be checked-in here to update
					// the database.
					_BMDBProjectFact.PopulateBizMgrDB(_BMConnString, Project);
				}
				// The parameters are overwritten before the check-out call, so the caller's user
				// id and name never reach the release or the status read.
				CheckOutUserId = 0;
				CheckOutUserName = string.Empty;
				bool IsCheckOut = false;
				// Passing false with user id 0 and an empty name releases the check-out; the reset
				// values above are what the status query below then uses.
				_BMDBProjectFact.CheckOutProject(_BMConnString, ProjectGUID, CheckOutUserId, CheckOutUserName, IsCheckOut);
				Status = this.GetStatus(ProjectGUID, CheckOutUserId, CheckOutUserName);
			}
			catch (Exception ex)
			{
				// A null project points to the project file not being readable on the server, so
				// the caller gets a message about folder permissions instead.
				if( Project == null )
				{
					throw new CymeFenFileMgrBMDatabaseException("The project file could not be opened on the server. Make sure you have write permission to the server project folders and try your check in again.",ex);
				}
				else
				{
					throw new CymeFenFileMgrBMDatabaseException(ex.Message,ex);
				}
			}
			finally
			{
				releaseFactory();
			}
			return Status;
		}
		/// <summary>
		/// Check-out an existing project from the BM database.
		/// </summary>
		/// <param name="Project">
		/// A SI5Project object is returned to the caller by setting the handle value.
		/// </param>
		/// <param name="ProjectGUID">
		/// The project identification guid.
		/// </param>
		/// <param name="CheckOutUserId">
		/// The user identification number.
		/// </param>
		/// <param name="CheckOutUserName">
		/// The name of the user to check out the project.
		/// </param>
		/// <param name="LastSaveDate">
		/// The date the project was last saved.
		/// </param>
		/// <returns></returns>
		public bool CheckOutProject(ref SI5Project Project, ref BMDBStatus BMStatus, string ProjectGUID, int CheckOutUserId, string CheckOutUserName, DateTime LastSaveDate)
		{
			bool IsCheckedOut = false;
			try
			{
				// A Freash status reading is just easier to use on the client side 
				BMStatus = this.GetStatus(ProjectGUID, CheckOutUserId, CheckOutUserName);
				releaseFactory();
				_BMDBProjectFact = new BizMgrDBProjectFactory(CheckOutUserId, CheckOutUserName);
				// Start a DB session if the prject is not checked out already
				if( !BMStatus.CheckedOut && _BMDBProjectFact.CheckOutProject(_BMConnString, ProjectGUID, CheckOutUserId, CheckOutUserName, true) )
				{
					IsCheckedOut = true;
					// Status is read again after a successful check-out so the caller sees the new
					// holder and save time.
					BMStatus = this.GetStatus(ProjectGUID, CheckOutUserId, CheckOutUserName);
					Project = GetProject(ProjectGUID, CheckOutUserId, CheckOutUserName);
				}
			}
			catch (Exception ex)
			{
				throw new CymeFenFileMgrBMDatabaseException(string.Format("CheckOutProject: [{0}]", ex.Message));
			}
			finally
			{
				releaseFactory();
			}
			return IsCheckedOut;
		}
		/// <summary>
		/// Get the business manager database project record
		/// for the selected project.
		/// </summary>
		/// <param name="ProjectGUID">
		/// The project identification guid.
		/// </param>  
		public BMDBStatus GetStatus( string ProjectGUID, int UserID, string UserName )
		{
			BMDBStatus Status = new BMDBStatus();

			try
			{
				bool IsCheckedOut = false;
				string CheckOutUserName = string.Empty;
				int CheckOutUserId = 0;
				// Stays DateTime.MinValue if the factory does not set it, which callers can read
				// as never saved.
				DateTime LastSaveDateTime = new DateTime();
				// Declared as int though the status property is long, because the factory call
				// fills it by ref.
				int  ProjectUniqueId = 0;
				using (BizMgrDBProjectFactory ProjFact = new BizMgrDBProjectFactory(UserID, UserName))
				{
					ProjFact.GetProjectStatus(_BMConnString, ProjectGUID, ref IsCheckedOut, ref CheckOutUserName, ref CheckOutUserId, ref LastSaveDateTime, ref ProjectUniqueId);
				}
				Status.CheckedOut = IsCheckedOut;
				Status.CheckOutUserName = CheckOutUserName;
				Status.CheckOutUserId = CheckOutUserId;
				Status.LastSaveDateTime = LastSaveDateTime;
				Status.ProjectGUID = ProjectGUID;
				Status.ProjectUniqueID = ProjectUniqueId;
			}
			catch (Exception ex)
			{
				throw new CymeFenFileMgrBMDatabaseException(string.Format("GetStatus: [{0}]", ex.Message));
			}
			return Status;
		}
		/// <summary>
		/// Returns the object model from the business manager database
		/// if the dream designer is to create a project frome the BM
		/// database.
		/// </summary>
		/// <param name="ProjectGUID"></param>
		/// <param name="UserID"></param>
		/// <param name="UserName"></param>
		/// <returns></returns>
		public SI5Project GetProject( string ProjectGUID, int UserID, string UserName )
		{
			SI5Project ProxyProj = new SI5Project();
			ProxyProj.ProjectGuid = ProjectGUID;
			try
			{				
				// A factory of the user's own, as the field may be cleared or hold no user.
				using (BizMgrDBProjectFactory ProjFact = new BizMgrDBProjectFactory(UserID, UserName))
				{
					return ProjFact.TranslateBizMgrProject(_BMConnString, ProxyProj);
				}
			}
			catch (Exception ex)
			{
				throw new CymeFenFileMgrBMDatabaseException(string.Format("GetProject: [{0}]", ex.Message));
			}
		}
		/// <summary>
		/// Remove the project from the database.
		/// </summary>
		/// <param name="ProjectGUID">
		/// The project identification guid.
		/// </param>
		public bool RemoveProject( string ProjectGUID )
		{
			bool IsRemoved = false;
			try
			{
				using (BizMgrDBProjectFactory ProjFact = new BizMgrDBProjectFactory())
				{
					IsRemoved = ProjFact.DeleteProject(_BMConnString, ProjectGUID);
				}
			}
			catch (Exception ex)
			{
				throw new CymeFenFileMgrBMDatabaseException(string.Format("RemoveProject: [{0}]", ex.Message));
			}
			return IsRemoved;
		}
		/// <summary>
		/// Remove the project from the database.
		/// </summary>
		/// <param name="ProjectUniqueId">
		/// The project unique identifier.
		/// </param>
		public bool RemoveProject(long ProjectUniqueId)
		{
			bool IsRemoved = false;
			try
			{
				using (BizMgrDBProjectFactory ProjFact = new BizMgrDBProjectFactory())
				{
					IsRemoved = ProjFact.DeleteProject(_BMConnString, ProjectUniqueId);
				}
			}
			catch (Exception ex)
			{
				throw new CymeFenFileMgrBMDatabaseException(string.Format("RemoveProject: [{0}]", ex.Message));
			}
			return IsRemoved;
		}
		/// <summary>
		/// Set the sever process status.
		/// </summary>
		/// <param name="Status"></param>
		public void SetStatus( BMDBStatus Status )
		{
			// Only stores the reference; no method here reads it back.
			_BMDBStatus = Status;
		}
		/// <summary>
		/// Undo the check-out project action.
		/// </summary>
		/// <param name="ProjectGUID"></param>
		/// <param name="CheckOutUserId"></param>
		/// <param name="CheckOutUserName"></param>
		/// <returns></returns>
		public BMDBStatus UndoCheckOutProject(string ProjectGUID, int CheckOutUserId, string CheckOutUserName)
		{
			BMDBStatus Status;
			bool IsCheckOut = false;
			string EmptyUserName = string.Empty;
			int EmptyUserId = 0;
			try
			{
				// A freash status read lets us see if the project is checked 
				// out already
				Status = this.GetStatus(ProjectGUID, CheckOutUserId, CheckOutUserName);
				_BMDBProjectFact = new BizMgrDBProjectFactory(CheckOutUserId, CheckOutUserName);
				_BMDBProjectFact.CheckOutProject(_BMConnString, ProjectGUID, EmptyUserId, EmptyUserName, IsCheckOut);
				Status = this.GetStatus(ProjectGUID, CheckOutUserId, CheckOutUserName);
			}
			catch (Exception ex)
			{
				throw new CymeFenFileMgrBMDatabaseException(string.Format("UndoCheckOutProject: [{0}]", ex.Message));
			}
			finally
			{
				releaseFactory();
			}
			return Status;
		}
		/// <summary>
		/// Disposes the factory the field holds, if any, and clears the field.
		/// </summary>
		private void releaseFactory()
		{
			if (_BMDBProjectFact != null)
				_BMDBProjectFact.Dispose();
			_BMDBProjectFact = null;
		}
	}
}
