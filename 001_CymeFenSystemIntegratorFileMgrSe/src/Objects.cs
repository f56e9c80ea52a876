/*
 * Defines the data contracts and enums passed over the file-manager service. ProjectSolutionMsg
 * describes a project solution: its checkout state, GUIDs, folders, sales and ownership details,
 * and a list of ProjectFileMsg entries. ProjectFileMsg describes one file with its status and
 * type, and ServerStatusMsg reports server and cache state. The same message objects carry request
 * data in and the server's outcome back through ReturnCode, ReturnMsg and ReturnException. Wire
 * names come from the DataMember properties, not the backing fields, and enum values travel by
 * member name, so renaming a property or enum member changes the wire format.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Collections.Generic;


namespace CymeFen.SystemIntegrator.FileMgr.Server
{
    /// <summary>
    /// Backing fields are private, and only members marked DataMember are serialized, so a field
    /// added without a matching DataMember property never reaches the client.
    /// </summary>
    [Serializable(),
    DataContract()]
    public class ProjectSolutionMsg
    {
        private bool _Archived;
        private DateTime _CheckOutDate;
        private CymeFenFileMgrServerCheckoutStatus _CheckOutStatus;
        private string _ClientName;
        private string _Designer;
        private string _Location;
        private string _MachineName;
        private string _Owner;
        private DateTime _ProjectCreateDate;
        private string _ProjectFileName;
        private List<ProjectFileMsg> _ProjectFiles;
        private string _ProjectFolder;
        private string _ProjectGUID;
        private string _ProjectManager;
        private DateTime _ProjectLastModDate;
        private string _ProjectName;
        private string _ProjectNumber;
        private string _ProjectRootFolder;
        private string _ProjectStatus;
        private long _ProjectUniqueId;
        private int _ReturnCode;
        private string _ReturnException;
        private string _ReturnMsg;
        private long _Revision;
        private string _SalesRep;
        private string _ServerName;
        private string _SolutionFileName;
        private string _SolutionGUID;
        private decimal _TotalInstalledPrice;
        private long _UserId;
        private string _UserName;
        private int _createdByID;

        /// <summary>
        /// Starts every locally constructed message with an empty file list. The data contract
        /// serializer does not run this constructor when it deserializes, which is why the
        /// ProjectFiles getter also guards against null.
        /// </summary>
        public ProjectSolutionMsg()
        {
            this._ProjectFiles = new List<ProjectFileMsg>();
        }

        [DataMember()]
        public long Revision
        {
            get { return _Revision; }
            set { _Revision = value; }
        }

        [DataMember()]
        public long ProjectUniqueId
        {
            get { return _ProjectUniqueId; }
            set { _ProjectUniqueId = value; }
        }

        [DataMember()]
        public DateTime ProjectLastModDate
        {
            get { return _ProjectLastModDate; }
            set { _ProjectLastModDate = value; }
        }

        [DataMember()]
        public long UserId
        {
            get { return this._UserId; }
            set { this._UserId = value; }
        }

        [DataMember()]
        public string ReturnException
        {
            get { return this._ReturnException; }
            set { this._ReturnException = value; }
        }

        [DataMember()]
        public bool Archived
        {
            get { return this._Archived; }
            set { this._Archived = value; }
        }

        [DataMember()]
        public string ReturnMsg
        {
            get { return this._ReturnMsg; }
            set { this._ReturnMsg = value; }
        }

        /// <summary>
        /// ReturnCode, ReturnMsg and ReturnException together carry an operation's outcome back in
        /// the same message. When nothing sets them, ReturnCode stays 0 and both strings stay null.
        /// </summary>
        [DataMember()]
        public Int32 ReturnCode
        {
            get { return this._ReturnCode; }
            set { this._ReturnCode = value; }
        }

        [DataMember()]
        public string ProjectRootFolder
        {
            get { return this._ProjectRootFolder; }
            set { this._ProjectRootFolder = value; }
        }

        [DataMember()]
        public string ServerName
        {
            get { return this._ServerName; }
            set { this._ServerName = value; }
        }

        [DataMember()]
        public string SolutionGUID
        {
            get { return this._SolutionGUID; }
            set { this._SolutionGUID = value; }
        }

        [DataMember()]
        public string ClientName
        {
            get { return this._ClientName; }
            set { this._ClientName = value; }
        }

        [DataMember()]
        public string ProjectName
        {
            get { return this._ProjectName; }
            set { this._ProjectName = value; }
        }

        [DataMember()]
        public string ProjectNumber
        {
            get { return this._ProjectNumber; }
            set { this._ProjectNumber = value; }
        }

        [DataMember()]
        public string ProjectGUID
        {
            get { return this._ProjectGUID; }
            set { this._ProjectGUID = value; }
        }

        [DataMember()]
        public string ProjectStatus
        {
            get { return this._ProjectStatus; }
            set { this._ProjectStatus = value; }
        }

        /// <summary>
        /// Serialized as TotInstalledPrice, the property name, while the field is
        /// _TotalInstalledPrice; clients see only the property name.
        /// </summary>
        [DataMember()]
        public decimal TotInstalledPrice
        {
            get { return this._TotalInstalledPrice; }
            set { this._TotalInstalledPrice = value; }
        }

        [DataMember()]
        public string SalesRep
        {
            get { return this._SalesRep; }
            set { this._SalesRep = value; }
        }

        [DataMember()]
        public string Designer
        {
            get { return this._Designer; }
            set { this._Designer = value; }
        }

        [DataMember()]
        public string ProjectManager
        {
            get { return this._ProjectManager; }
            set { this._ProjectManager = value; }
        }

        [DataMember()]
        public string Owner
        {
            get { return this._Owner; }
            set { this._Owner = value; }
        }

        [DataMember()]
        public DateTime ProjectCreateDate
        {
            get { return this._ProjectCreateDate; }
            set { this._ProjectCreateDate = value; }
        }

        /// <summary>
        /// CheckedOutToMe has value 0, so a message whose status was never set reads as
        /// CheckedOutToMe rather than Unknown.
        /// </summary>
        [DataMember()]
        public CymeFenFileMgrServerCheckoutStatus CheckOutStatus
        {
            get { return this._CheckOutStatus; }
            set { this._CheckOutStatus = value; }
        }

        /// <summary>
        /// Exposed and serialized as User, although the backing field is _UserName.
        /// </summary>
        [DataMember()]
        public string User
        {
            get { return this._UserName; }
            set { this._UserName = value; }
        }

        [DataMember()]
        public string Location
        {
            get { return this._Location; }
            set { this._Location = value; }
        }

        [DataMember()]
        public DateTime CheckOutDate
        {
            get { return this._CheckOutDate; }
            set { this._CheckOutDate = value; }
        }

        [DataMember()]
        public string MachineName
        {
            get { return this._MachineName; }
            set { this._MachineName = value; }
        }

        [DataMember()]
        public List<ProjectFileMsg> ProjectFiles
        {
            // Replaces a missing list with an empty one and keeps it, so callers can add files
            // without a null check. This covers a deserialized message that had no ProjectFiles
            // element, and a setter given null: after ProjectFiles = null, the next read returns a
            // new empty list that later reads also return.
            get
            {
                if (this._ProjectFiles == null)
                {
                    this._ProjectFiles = new List<ProjectFileMsg>();
                    return this._ProjectFiles;
                }
                else
                    return this._ProjectFiles;
            }
            set { this._ProjectFiles = value; }
        }

        [DataMember()]
        public string ProjectFolder
        {
            get { return this._ProjectFolder; }
            set { this._ProjectFolder = value; }
        }

        [DataMember()]
        public string ProjectFileName
        {
            get { return this._ProjectFileName; }
            set { this._ProjectFileName = value; }
        }

        [DataMember()]
        public string SolutionFileName
        {
            get { return this._SolutionFileName; }
            set { this._SolutionFileName = value; }
        }

        [DataMember()]
        public Int32 CreatedByID
        {
            get { return this._createdByID; }
            set { this._createdByID = value; }
        }
    }

    /// <summary>
    /// Unlike ProjectSolutionMsg, this class has no constructor, so every field starts at its type
    /// default. Strings are null, FileDateTime is DateTime.MinValue, FileSize is 0, and FileStatus
    /// and FileType read as SameServerLocal and DTL, the members with value 0.
    /// </summary>
    [Serializable(),
    DataContract()]
    public class ProjectFileMsg
    {
        private DateTime _FileDateTime;
        private string _FileFullName;
        private string _FileGUID;
        private string _FileName;
        private long _FileSize;
        private CymeFenFileMgrServerFileStatus _FileStatus;
        private CymeFenFileMgrServerFileTypes _FileType;
        private string _ProjectFolder;
        private string _ProjectRootFolder;
        private int _ReturnCode;
        private string _ReturnException;
        private string _ReturnMsg;
        private string _SolutionGUID;

        [DataMember()]
        public string ReturnException
        {
            get { return this._ReturnException; }
            set { this._ReturnException = value; }
        }

        [DataMember()]
        public string ReturnMsg
        {
            get { return this._ReturnMsg; }
            set { this._ReturnMsg = value; }
        }

        [DataMember()]
        public Int32 ReturnCode
        {
            get { return this._ReturnCode; }
            set { this._ReturnCode = value; }
        }

        [DataMember()]
        public string ProjectFolder
        {
            get { return this._ProjectFolder; }
            set { this._ProjectFolder = value; }
        }

        [DataMember()]
        public string ProjectRootFolder
        {
            get { return this._ProjectRootFolder; }
            set { this._ProjectRootFolder = value; }
        }

        [DataMember()]
        public string FileFullName
        {
            get { return this._FileFullName; }
            set { this._FileFullName = value; }
        }

        [DataMember()]
        public string FileGUID
        {
            get { return this._FileGUID; }
            set { this._FileGUID = value; }
        }

        [DataMember()]
        public string FileName
        {
            get { return this._FileName; }
            set { this._FileName = value; }
        }

        [DataMember()]
        public DateTime FileDateTime
        {
            get { return this._FileDateTime; }
            set { this._FileDateTime = value; }
        }

        [DataMember()]
        public long FileSize
        {
            get { return this._FileSize; }
            set { this._FileSize = value; }
        }

        [DataMember()]
        public CymeFenFileMgrServerFileStatus FileStatus
        {
            get { return this._FileStatus; }
            set { this._FileStatus = value; }
        }

        [DataMember()]
        public CymeFenFileMgrServerFileTypes FileType
        {
            get { return this._FileType; }
            set { this._FileType = value; }
        }

        [DataMember()]
        public string SolutionGUID
        {
            get { return this._SolutionGUID; }
            set { this._SolutionGUID = value; }
        }
    }

    /// <summary>
    /// Uses public fields rather than properties, so the data contract serializer reads and writes
    /// these fields directly under their own names.
    /// </summary>
    [Serializable(),
    DataContract()]
    public class ServerStatusMsg
    {
        /// <summary>
        /// Dirty is the lowest CacheStatus value at 10, so a new ServerStatusMsg holds 0, which
        /// matches no named member, until something sets it.
        /// </summary>
        [DataMember()]
        public CymeFenFileMgrServerCacheStatus CacheStatus;

        [DataMember()]
        public CymeFenFileMgrServerStatus Status;

        /// <summary>
        /// Stays at DateTime.MinValue if no date is filled in.
        /// </summary>
        [DataMember()]
        public DateTime StatusDate;

        [DataMember()]
        public string ServerName;

        [DataMember()]
        public string ServerShare;

        [DataMember()]
        public string ServerVersion;
    }

    /// <summary>
    /// Values are explicit and uneven, so casting to or from int, or storing the number, depends on
    /// these exact values; for example, NewerVersionServer is 40, not 7. Unknown is 60 here and
    /// also in the checkout status enum.
    /// </summary>
    public enum CymeFenFileMgrServerFileStatus
    {
        SameServerLocal = 0,
        LocalVersion = 1,
        ServerVersion = 2,
        Added = 3,
        Removed = 4,
        ExistsServerNotLocal = 10,
        ExistsLocalNotServer = 20,
        NewerVersionServer = 40,
        NewerVersionLocal = 50,
        Unknown = 60
    }

    /// <summary>
    /// Values step by 10 from CheckedOutToMe at 0 to Removed at 70, and Unknown is 60, so Unknown
    /// is not the highest value and cannot serve as an upper bound.
    /// </summary>
    public enum CymeFenFileMgrServerCheckoutStatus
    {
        CheckedOutToMe = 0,
        CheckedOut = 10,
        NotCheckedOut = 20,
        SolutionCheckedOut = 30,
        SolutionCheckedOutToMe = 40,
        Added = 50,
        Unknown = 60,
        Removed = 70
    }

    /// <summary>
    /// File types are numbered consecutively from 0, with DTL as the value any unset FileType reads
    /// as.
    /// </summary>
    public enum CymeFenFileMgrServerFileTypes
    {
        DTL = 0,
        Visio = 1,
        AutoCAD = 2,
        Other = 3,
        DTLRev = 4,
        DTS = 5,
        ZIP = 6
    }

    /// <summary>
    /// Values are 0, 10 and 20, so LocalOnly is what an unset field of this type reads as.
    /// </summary>
    public enum CymeFenFileMgrServerBuildSolutionType
    {
        LocalOnly = 0,
        BMClient = 10,
        BMServer = 20
    }

    public enum CymeFenFileMgrServerCacheStatus
    {
        Dirty = 10,
        LoadFromDisk = 20,
        New = 30,
        SavedToDisk = 40,
        NotAvailable = 50
    }

    /// <summary>
    /// OnLine is 0, so an unset Status field reads as OnLine, unlike CacheStatus, which has no zero
    /// member.
    /// </summary>
    public enum CymeFenFileMgrServerStatus
    {
        OnLine = 0,
        OffLine = 10,
        CommunicationError = 20,
        NotAvailable = 30
    }
}
