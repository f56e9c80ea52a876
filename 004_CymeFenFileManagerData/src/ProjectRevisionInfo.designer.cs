namespace CymeFen.FileManager.Data {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Xml.Linq;
    using System.Runtime.Serialization;

	[global::System.Data.Linq.Mapping.TableAttribute]
    [DataContract]
	public class ProjectRevisionInfo : INotifyPropertyChanging, INotifyPropertyChanged,
        CymeFen.FileManager.Interface.IProjectRevisionInfo
    {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ProjectID;
		
		private System.Guid _ID;
		
		private string _Filename;
		
		private System.DateTime _Modified;
		
		private bool _Deleted;

        private int _Revision;
		
		private string _CheckOutMachine;

		private int _CheckOutUserID;
		
		private EntityRef<ProjectInfo> _ProjectInfo;


        public ProjectRevisionInfo()
        {
            this.Initialize();
        }
        
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProjectID", DbType="UniqueIdentifier NOT NULL")]
        [DataMember(Order = 1)]
		public System.Guid ProjectID
		{
			get
			{
				return this._ProjectID;
			}
			set
			{
				if ((this._ProjectID != value))
				{
					if (this._ProjectInfo.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ProjectID = value;
					this.SendPropertyChanged("ProjectID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
        [DataMember(Order = 2)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Filename", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
        [DataMember(Order = 3)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Modified", DbType="DateTime NOT NULL")]
        [DataMember(Order = 4)]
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
        [DataMember(Order = 5)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Revision", DbType="Int NOT NULL")]
        [DataMember(Order = 6)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CheckOutMachine", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
        [DataMember(Order = 7)]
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
        [DataMember(Order = 8)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProjectInfo_ProjectRevisionInfo", Storage="_ProjectInfo", ThisKey="ProjectID", IsForeignKey=true, DeleteRule="CASCADE", DeleteOnNull=true)]
		public ProjectInfo ProjectInfo
		{
			get
			{
				return this._ProjectInfo.Entity;
			}
			set
			{
				ProjectInfo previousValue = this._ProjectInfo.Entity;
				if (((previousValue != value) 
							|| (this._ProjectInfo.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ProjectInfo.Entity = null;
						previousValue.ProjectRevisionInfos.Remove(this);
					}
					this._ProjectInfo.Entity = value;
					if ((value != null))
					{
						value.ProjectRevisionInfos.Add(this);
						this._ProjectID = value.ID;
					}
					else
					{
						this._ProjectID = default(System.Guid);
					}
					this.SendPropertyChanged("ProjectInfo");
				}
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

        

		private void Initialize()
		{
			this._ProjectInfo = default(EntityRef<ProjectInfo>);
		}

        /// <summary>
        /// This event happens before the object is deserialized.
        /// </summary>
        /// <remarks>
        /// This event does not get fired during normal serialization.
        /// </remarks>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }

        #region IProjectRevisionInfo Members

        public string CheckedOutTo
        {
            get
            {
                if (CheckOutUserID == 0)
                    return string.Empty;
                else
                    return string.Format("{0} [{1}]", CheckOutUserID, CheckOutMachine);
            }
        }

        #endregion
    }
}
