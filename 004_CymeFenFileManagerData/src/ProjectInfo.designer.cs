namespace CymeFen.FileManager.Data {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Text;
    using System.Runtime.Serialization;

	[global::System.Data.Linq.Mapping.TableAttribute]
    [DataContract]
	public class ProjectInfo : INotifyPropertyChanging, INotifyPropertyChanged,
        CymeFen.FileManager.Interface.IProjectInfo
    {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ID;
		
		private string _Client;
		
		private string _Name;
		
		private string _Filename;
		
		private string _Folder;
		
		private string _CheckOutMachine;
		
		private int _CheckOutUserID;
		
		private System.DateTime _Modified;
		
		private bool _Deleted;
		
		private bool _Archived;
		
		private string _Number;
		
		private string _Status;
		
		private decimal _InstalledPrice;
		
		private int _Revision;
		
		private int _CreatedByID;
		
		private string _CheckOutUserName;

        private System.DateTime _Created;

        private string _Staff1;

        private string _Staff2;

        private string _Staff3;

        private string _Staff4;

		private EntitySet<ProjectRevisionInfo> _ProjectRevisionInfos;
		
		private EntitySet<ProjectFileInfo> _ProjectFileInfos;


        public ProjectInfo()
        {
            this.Initialize();
        }

        #region Serialization members

        private bool serializing = false;

        /// <summary>
        /// This event happens before the object is deserialized.
        /// </summary>
        /// <remarks>
        /// This event does not get fired during normal serialization.
        /// Use the OnSerializing and OnSerialized events instead.
        /// </remarks>
        [System.Runtime.Serialization.OnDeserializing]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }

        /// <summary>
        /// This event happens before the data model object has been serialized.
        /// </summary>
        [System.Runtime.Serialization.OnSerializing]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OnSerializing(StreamingContext context)
        {
            this.serializing = true;
        }

        /// <summary>
        /// This event happens after the data model object is serialized.
        /// </summary>
        [System.Runtime.Serialization.OnSerialized]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void OnSerialized(StreamingContext context)
        {
            this.serializing = false;
        }

        #endregion

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        [DataMember(Order = 1)]
		public System.Guid ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Client", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        [DataMember(Order = 2)]
		public string Client
		{
			get
			{
				return this._Client;
			}
			set
			{
				if ((this._Client != value))
				{
					this.SendPropertyChanging();
					this._Client = value;
					this.SendPropertyChanged("Client");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        [DataMember(Order = 3)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Filename", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        [DataMember(Order = 4)]
		public string Filename
		{
			get
			{
				return this._Filename;
			}
			set
			{
				if ((this._Filename != value))
				{
					this.SendPropertyChanging();
					this._Filename = value;
					this.SendPropertyChanged("Filename");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Folder", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        [DataMember(Order = 5)]
		public string Folder
		{
			get
			{
				return this._Folder;
			}
			set
			{
				if ((this._Folder != value))
				{
					this.SendPropertyChanging();
					this._Folder = value;
					this.SendPropertyChanged("Folder");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckOutMachine", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        [DataMember(Order = 6)]
		public string CheckOutMachine
		{
			get
			{
				return this._CheckOutMachine;
			}
			set
			{
				if ((this._CheckOutMachine != value))
				{
					this.SendPropertyChanging();
					this._CheckOutMachine = value;
					this.SendPropertyChanged("CheckOutMachine");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckOutUserID", DbType="Int NOT NULL")]
        [DataMember(Order = 7)]
		public int CheckOutUserID
		{
			get
			{
				return this._CheckOutUserID;
			}
			set
			{
				if ((this._CheckOutUserID != value))
				{
					this.SendPropertyChanging();
					this._CheckOutUserID = value;
					this.SendPropertyChanged("CheckOutUserID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Modified", DbType="DateTime NOT NULL")]
        [DataMember(Order = 8)]
		public System.DateTime Modified
		{
			get
			{
				return this._Modified;
			}
			set
			{
				if ((this._Modified != value))
				{
					this.SendPropertyChanging();
					this._Modified = value;
					this.SendPropertyChanged("Modified");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Deleted", DbType="Bit NOT NULL")]
        [DataMember(Order = 9)]
		public bool Deleted
		{
			get
			{
				return this._Deleted;
			}
			set
			{
				if ((this._Deleted != value))
				{
					this.SendPropertyChanging();
					this._Deleted = value;
					this.SendPropertyChanged("Deleted");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Archived", DbType="Bit NOT NULL")]
        [DataMember(Order = 10)]
		public bool Archived
		{
			get
			{
				return this._Archived;
			}
			set
			{
				if ((this._Archived != value))
				{
					this.SendPropertyChanging();
					this._Archived = value;
					this.SendPropertyChanged("Archived");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Number", DbType="NVarChar(255)")]
        [DataMember(Order = 11)]
		public string Number
		{
			get
			{
				return this._Number;
			}
			set
			{
				if ((this._Number != value))
				{
					this.SendPropertyChanging();
					this._Number = value;
					this.SendPropertyChanged("Number");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Status", DbType="NVarChar(255)")]
        [DataMember(Order = 12)]
		public string Status
		{
			get
			{
				return this._Status;
			}
			set
			{
				if ((this._Status != value))
				{
					this.SendPropertyChanging();
					this._Status = value;
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InstalledPrice", DbType="Money NOT NULL")]
        [DataMember(Order = 13)]
		public decimal InstalledPrice
		{
			get
			{
				return this._InstalledPrice;
			}
			set
			{
				if ((this._InstalledPrice != value))
				{
					this.SendPropertyChanging();
					this._InstalledPrice = value;
					this.SendPropertyChanged("InstalledPrice");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Revision", DbType="Int NOT NULL")]
        [DataMember(Order = 14)]
		public int Revision
		{
			get
			{
				return this._Revision;
			}
			set
			{
				if ((this._Revision != value))
				{
					this.SendPropertyChanging();
					this._Revision = value;
					this.SendPropertyChanged("Revision");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedByID", DbType="Int NOT NULL")]
        [DataMember(Order = 15)]
		public int CreatedByID
		{
			get
			{
				return this._CreatedByID;
			}
			set
			{
				if ((this._CreatedByID != value))
				{
					this.SendPropertyChanging();
					this._CreatedByID = value;
					this.SendPropertyChanged("CreatedByID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckOutUserName", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        [DataMember(Order = 16)]
		public string CheckOutUserName
		{
			get
			{
				return this._CheckOutUserName;
			}
			set
			{
				if ((this._CheckOutUserName != value))
				{
					this.SendPropertyChanging();
					this._CheckOutUserName = value;
					this.SendPropertyChanged("CheckOutUserName");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Created", DbType = "DateTime NOT NULL")]
        [DataMember(Order = 17)]
        public System.DateTime Created
        {
          get
          {
            return this._Created;
          }
          set
          {
            if ((this._Created != value))
            {
              this.SendPropertyChanging();
              this._Created = value;
              this.SendPropertyChanged("Created");
            }
          }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Staff1", DbType = "NVarChar(255)")]
        [DataMember(Order = 18)]
        public string Staff1
        {
            get
            {
                return this._Staff1;
            }
            set
            {
                if ((this._Staff1 != value))
                {
                    this.SendPropertyChanging();
                    this._Staff1 = value;
                    this.SendPropertyChanged("Staff1");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Staff2", DbType = "NVarChar(255)")]
        [DataMember(Order = 19)]
        public string Staff2
        {
            get
            {
                return this._Staff2;
            }
            set
            {
                if ((this._Staff2 != value))
                {
                    this.SendPropertyChanging();
                    this._Staff2 = value;
                    this.SendPropertyChanged("Staff2");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Staff3", DbType = "NVarChar(255)")]
        [DataMember(Order = 20)]
        public string Staff3
        {
            get
            {
                return this._Staff3;
            }
            set
            {
                if ((this._Staff3 != value))
                {
                    this.SendPropertyChanging();
                    this._Staff3 = value;
                    this.SendPropertyChanged("Staff3");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Staff4", DbType = "NVarChar(255)")]
        [DataMember(Order = 21)]
        public string Staff4
        {
            get
            {
                return this._Staff4;
            }
            set
            {
                if ((this._Staff4 != value))
                {
                    this.SendPropertyChanging();
                    this._Staff4 = value;
                    this.SendPropertyChanged("Staff4");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProjectInfo_ProjectRevisionInfo", Storage="_ProjectRevisionInfos", OtherKey="ProjectID")]
        [DataMember(Order = 22, EmitDefaultValue = false)]
		public EntitySet<ProjectRevisionInfo> ProjectRevisionInfos
		{
			get
			{
                //If serialising, and the property has not been loaded/assigned, return null to avoid serialising it
                if (this.serializing && !this._ProjectRevisionInfos.HasLoadedOrAssignedValues)
                    return null;

				return this._ProjectRevisionInfos;
			}
			set
			{
				this._ProjectRevisionInfos.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProjectInfo_ProjectFileInfo", Storage="_ProjectFileInfos", OtherKey="ProjectID")]
        [DataMember(Order = 23, EmitDefaultValue = false)]
		public EntitySet<ProjectFileInfo> ProjectFileInfos
		{
			get
			{
                //If serialising, and the property has not been loaded/assigned, return null to avoid serialising it
                if (this.serializing && !this._ProjectFileInfos.HasLoadedOrAssignedValues)
                    return null;

				return this._ProjectFileInfos;
			}
			set
			{
				this._ProjectFileInfos.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_ProjectRevisionInfos(ProjectRevisionInfo entity)
		{
			this.SendPropertyChanging();
			entity.ProjectInfo = this;
		}
		
		private void detach_ProjectRevisionInfos(ProjectRevisionInfo entity)
		{
			this.SendPropertyChanging();
			entity.ProjectInfo = null;
		}
		
		private void attach_ProjectFileInfos(ProjectFileInfo entity)
		{
			this.SendPropertyChanging();
			entity.ProjectInfo = this;
		}
		
		private void detach_ProjectFileInfos(ProjectFileInfo entity)
		{
			this.SendPropertyChanging();
			entity.ProjectInfo = null;
		}
		
		private void Initialize()
		{
			this._ProjectRevisionInfos = new EntitySet<ProjectRevisionInfo>(new Action<ProjectRevisionInfo>(this.attach_ProjectRevisionInfos), new Action<ProjectRevisionInfo>(this.detach_ProjectRevisionInfos));
			this._ProjectFileInfos = new EntitySet<ProjectFileInfo>(new Action<ProjectFileInfo>(this.attach_ProjectFileInfos), new Action<ProjectFileInfo>(this.detach_ProjectFileInfos));
		}

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("ID:       {0}", ID); sb.AppendLine();
            sb.AppendFormat("Client:   {0}", Client); sb.AppendLine();
            sb.AppendFormat("Name:     {0}", Name); sb.AppendLine();
            sb.AppendFormat("Folder:   {0}", Folder); sb.AppendLine();
            sb.AppendFormat("Filename: {0}", Filename); sb.AppendLine();
            sb.AppendFormat("Archived: {0}", Archived); sb.AppendLine();
            sb.AppendFormat("Deleted:  {0}", Deleted); sb.AppendLine();
            sb.AppendFormat("Modified: {0:g}", Modified); sb.AppendLine();
            sb.AppendFormat("UserID:   {0}", CheckOutUserID); sb.AppendLine();
            sb.AppendFormat("Username:   {0}", CheckOutUserName); sb.AppendLine();
            sb.AppendFormat("Machine:  {0}", CheckOutMachine); sb.AppendLine();
            sb.AppendFormat("Files:    {0}", ProjectFileInfos.Count); sb.AppendLine();

            return sb.ToString();
        }

        public string CheckedOutTo
        {
            get
            {
                if (CheckOutUserID == 0)
                    return string.Empty;
                else
                    return string.Format("{0} [{1}]", CheckOutUserName, CheckOutMachine);
            }
        }

        #region IProjectInfo Members

        public string AssignedTo { get; set; }

        #endregion
    }
}
