/*
 * Exposes a LINQ to SQL data context over five mapped tables: licenses, companies, users, user
 * error logs and validation logs. Each constructor hands a connection and a mapping source to the
 * base DataContext, and the table properties query or change those tables through that one
 * connection.
 */
namespace Registration.Data
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using Registration.Properties;

    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name="CymeFenUsers50")]
	public class UserDataDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// Built once and shared by every instance whose constructor takes no mapping source, so
		/// attribute metadata is read only once.
		/// </summary>
		private static global::System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// Takes its connection string from the application settings.
        /// </summary>
        public UserDataDataContext() :
            base(global::Registration.Properties.Settings.Default.CymeFenUsers50ConnectionString, mappingSource)
		{
		}
		
		public UserDataDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public UserDataDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// The mappingSource parameter hides the static field, so the caller's mapping is used
		/// instead.
		/// </summary>
		public UserDataDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public UserDataDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public System.Data.Linq.Table<LICENSE> LICENSEs
		{
			get
			{
				// Changes to rows from these tables are tracked by this context until
				// SubmitChanges writes them.
				return this.GetTable<LICENSE>();
			}
		}
		
		public System.Data.Linq.Table<COMPANY> COMPANies
		{
			get
			{
				return this.GetTable<COMPANY>();
			}
		}
		
		public System.Data.Linq.Table<USER> USERs
		{
			get
			{
				return this.GetTable<USER>();
			}
		}
		
		public System.Data.Linq.Table<UserErrorLog> UserErrorLogs
		{
			get
			{
				return this.GetTable<UserErrorLog>();
			}
		}
		
		public System.Data.Linq.Table<ValidationLog> ValidationLogs
		{
			get
			{
				return this.GetTable<ValidationLog>();
			}
		}
	}
}
#pragma warning restore 1591
