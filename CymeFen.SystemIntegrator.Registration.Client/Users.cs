using System.Data;

namespace CymeFen.SystemIntegrator.Registration.Client
{
	/// <summary>A user of the server: an administrator or a member of a group.</summary>
	public class User
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}

	public class SIServerManager
	{
		/// <summary>All users: column 0 the id, column 1 the name.</summary>
		public DataTable GetUserLists()
		{
			return SIDatabase.Query("SELECT U_ID, U_NAME FROM USERS ORDER BY U_NAME");
		}
	}
}
