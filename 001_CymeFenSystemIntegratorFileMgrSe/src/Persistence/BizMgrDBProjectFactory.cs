using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using CymeFen.SystemIntegrator.Common;

namespace CymeFen.SystemIntegrator.Persistence
{
	/// <summary>
	/// Keeps projects and their check-out state in the projects database
	/// (table tblCymeFenProjects of CymeFenProjects50).
	/// </summary>
	public class BizMgrDBProjectFactory : IDisposable
	{
		private const string PROJECT_COLUMNS = "[ProjectName], [ProjectNumber], [ClientName], [Designer], [SalesRep], [ProjectManager], [Owner], [ProjectStatus], [TotInstalledPrice], [CreateDate], [Revision], [Archived]";
		private int _UserID;

		public BizMgrDBProjectFactory() : this(0, string.Empty)
		{
		}

		/// <summary>
		/// A factory acting for the user; a project it adds is created by that user.
		/// </summary>
		public BizMgrDBProjectFactory(int UserID, string UserName)
		{
			_UserID = UserID;
		}

		/// <summary>
		/// Writes the project's definition: updates its row, or adds one when the project is new.
		/// The save time becomes now.
		/// </summary>
		public void PopulateBizMgrDB(string ConnString, SI5Project Project)
		{
			object[] values = {"@ProjectGUID", Project.ProjectGuid, "@ProjectName", Project.ProjectName, "@ProjectNumber", Project.ProjectNumber,
				"@ClientName", Project.ClientName, "@Designer", Project.Designer, "@SalesRep", Project.SalesRep, "@ProjectManager", Project.ProjectManager,
				"@Owner", Project.Owner, "@ProjectStatus", Project.ProjectStatus, "@TotInstalledPrice", Project.TotInstalledPrice,
				"@CreateDate", Project.CreateDate < (DateTime)SqlDateTime.MinValue ? null : (object)Project.CreateDate,
				"@Revision", (int)Project.Revision, "@Archived", Project.Archived, "@CreatedByID", _UserID};
			string update = "UPDATE [dbo].[tblCymeFenProjects] SET [ProjectName] = @ProjectName, [ProjectNumber] = @ProjectNumber, [ClientName] = @ClientName, " +
				"[Designer] = @Designer, [SalesRep] = @SalesRep, [ProjectManager] = @ProjectManager, [Owner] = @Owner, [ProjectStatus] = @ProjectStatus, " +
				"[TotInstalledPrice] = @TotInstalledPrice, [CreateDate] = @CreateDate, [Revision] = @Revision, [Archived] = @Archived, " +
				"[LastSaveDateTime] = GETDATE() WHERE [ProjectGUID] = @ProjectGUID";
			string insert = "INSERT INTO [dbo].[tblCymeFenProjects] ([ProjectGUID], " + PROJECT_COLUMNS + ", [CreatedByID], [LastSaveDateTime]) " +
				"VALUES (@ProjectGUID, @ProjectName, @ProjectNumber, @ClientName, @Designer, @SalesRep, @ProjectManager, @Owner, @ProjectStatus, " +
				"@TotInstalledPrice, @CreateDate, @Revision, @Archived, @CreatedByID, GETDATE())";
			using (SqlConnection cnn = Open(ConnString))
			{
				if (Command(cnn, update, values).ExecuteNonQuery() == 0)
					Command(cnn, insert, values).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Checks the project out to the user (only when nobody holds it), or releases it and
		/// records the given user as holder. Returns false when no row changed.
		/// </summary>
		public bool CheckOutProject(string ConnString, string ProjectGUID, int CheckOutUserId, string CheckOutUserName, bool IsCheckOut)
		{
			string sql = "UPDATE [dbo].[tblCymeFenProjects] SET [CheckedOut] = @CheckedOut, [CheckOutUserID] = @CheckOutUserID, " +
				"[CheckOutUserName] = @CheckOutUserName, [CheckOutDate] = GETDATE() WHERE [ProjectGUID] = @ProjectGUID AND (@CheckedOut = 0 OR [CheckedOut] = 0)";
			using (SqlConnection cnn = Open(ConnString))
			{
				return Command(cnn, sql, "@CheckedOut", IsCheckOut, "@CheckOutUserID", CheckOutUserId, "@CheckOutUserName", CheckOutUserName ?? string.Empty,
					"@ProjectGUID", ProjectGUID).ExecuteNonQuery() > 0;
			}
		}

		/// <summary>
		/// Reads the project's check-out state; a project not in the database leaves the values as
		/// they are.
		/// </summary>
		public void GetProjectStatus(string ConnString, string ProjectGUID, ref bool IsCheckedOut, ref string CheckOutUserName, ref int CheckOutUserId, ref DateTime LastSaveDateTime, ref int ProjectUniqueId)
		{
			string sql = "SELECT [CheckedOut], [CheckOutUserName], [CheckOutUserID], [LastSaveDateTime], [ProjectUniqueID] FROM [dbo].[tblCymeFenProjects] WHERE [ProjectGUID] = @ProjectGUID";
			using (SqlConnection cnn = Open(ConnString))
			using (SqlDataReader r = Command(cnn, sql, "@ProjectGUID", ProjectGUID).ExecuteReader())
			{
				if (r.Read())
				{
					IsCheckedOut = r.GetBoolean(0);
					CheckOutUserName = r.GetString(1);
					CheckOutUserId = r.GetInt32(2);
					LastSaveDateTime = r.GetDateTime(3);
					ProjectUniqueId = r.GetInt32(4);
				}
			}
		}

		/// <summary>
		/// Fills the project whose ProjectGuid is set from its row; null when it is not in the database.
		/// </summary>
		public SI5Project TranslateBizMgrProject(string ConnString, SI5Project Project)
		{
			string sql = "SELECT " + PROJECT_COLUMNS + " FROM [dbo].[tblCymeFenProjects] WHERE [ProjectGUID] = @ProjectGUID";
			using (SqlConnection cnn = Open(ConnString))
			using (SqlDataReader r = Command(cnn, sql, "@ProjectGUID", Project.ProjectGuid).ExecuteReader())
			{
				if (!r.Read())
					return null;
				Project.ProjectName = r[0] as string;
				Project.ProjectNumber = r[1] as string;
				Project.ClientName = r[2] as string;
				Project.Designer = r[3] as string;
				Project.SalesRep = r[4] as string;
				Project.ProjectManager = r[5] as string;
				Project.Owner = r[6] as string;
				Project.ProjectStatus = r[7] as string;
				Project.TotInstalledPrice = r.GetDecimal(8);
				Project.CreateDate = r.IsDBNull(9) ? DateTime.MinValue : r.GetDateTime(9);
				Project.Revision = r.GetInt32(10);
				Project.Archived = r.GetBoolean(11);
				return Project;
			}
		}

		/// <summary>Removes the project; false when it was not in the database.</summary>
		public bool DeleteProject(string ConnString, string ProjectGUID)
		{
			using (SqlConnection cnn = Open(ConnString))
				return Command(cnn, "DELETE FROM [dbo].[tblCymeFenProjects] WHERE [ProjectGUID] = @ProjectGUID", "@ProjectGUID", ProjectGUID).ExecuteNonQuery() > 0;
		}

		/// <summary>Removes the project; false when it was not in the database.</summary>
		public bool DeleteProject(string ConnString, long ProjectUniqueId)
		{
			using (SqlConnection cnn = Open(ConnString))
				return Command(cnn, "DELETE FROM [dbo].[tblCymeFenProjects] WHERE [ProjectUniqueID] = @ProjectUniqueID", "@ProjectUniqueID", (int)ProjectUniqueId).ExecuteNonQuery() > 0;
		}

		/// <summary>
		/// Each call opens and closes its own connection, so there is nothing left to release.
		/// </summary>
		public void Dispose()
		{
		}

		private static SqlConnection Open(string ConnString)
		{
			SqlConnection cnn = new SqlConnection(ConnString);
			cnn.Open();
			return cnn;
		}

		/// <summary>A command with its parameters given as name, value pairs; null goes as DBNull.</summary>
		private static SqlCommand Command(SqlConnection Cnn, string Sql, params object[] NameValues)
		{
			SqlCommand cmd = new SqlCommand(Sql, Cnn);
			for (int i = 0; i < NameValues.Length; i += 2)
				cmd.Parameters.AddWithValue((string)NameValues[i], NameValues[i + 1] ?? DBNull.Value);
			return cmd;
		}
	}
}
