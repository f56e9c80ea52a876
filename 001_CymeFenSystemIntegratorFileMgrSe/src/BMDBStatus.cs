using System;

namespace CymeFen.SystemIntegrator.FileMgr.Server
{
	/// <summary>
	/// Contains a struct like class that holds project information
	/// that is used by the file manager server to communicate the
	/// state of a project.
	/// </summary>
	public class BMDBStatus
	{
		/// <summary>
		/// Defaults to false, so a new status reads as not checked out until it is filled from a
		/// status query.
		/// </summary>
		private bool _CheckedOut;
		private int _CheckOutUserId;
		private DateTime _LastSaveDateTime;
		private string _ProjectGUID;
		private long _ProjectUniqueId;
		/// <summary>
		/// Starts empty rather than null so callers can show or compare the name without a null
		/// check.
		/// </summary>
		private string _CheckOutUserName = string.Empty;

		public bool CheckedOut
		{
			get { return _CheckedOut; }
			set { _CheckedOut = value; }
		}
		public string CheckOutUserName
		{
			get { return _CheckOutUserName; }
			set { _CheckOutUserName = value; }
		}
		public int CheckOutUserId
		{
			get { return _CheckOutUserId; }
			set { _CheckOutUserId = value; }
		}
		public DateTime LastSaveDateTime
		{
			get	{return _LastSaveDateTime;}
			set	{_LastSaveDateTime = value;}
		}
		public string ProjectGUID
		{
			get{return _ProjectGUID;}
			set{_ProjectGUID = value;}
		}
		public long ProjectUniqueID
		{
			get {return _ProjectUniqueId;}
			set {_ProjectUniqueId = value;}
		}
	}
}
