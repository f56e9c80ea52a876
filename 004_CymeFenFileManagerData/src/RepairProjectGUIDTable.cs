using System;
using System.Data.SqlClient;
using System.Diagnostics;

namespace CymeFen.FileManager.Data
{
	/// <summary>
	/// Repairs the file manager tables after a conversion: project rows without a GUID, and the indexes.
	/// </summary>
	public class RepairProjectGUIDTable : DataConversion
	{
		private static readonly string[,] _indexes = {
			{ "IX_ProjectInfo_Folder", "ProjectInfo", "[Folder], [Filename]" },
			{ "IX_ProjectRevisionInfo_ProjectID", "ProjectRevisionInfo", "[ProjectID]" },
			{ "IX_ProjectFileInfo_ProjectID", "ProjectFileInfo", "[ProjectID]" } };

		public RepairProjectGUIDTable(string connectionString) : base(connectionString)
		{
		}

		/// <summary>
		/// Gives the project row that lacks a GUID (holds the empty GUID) a new one; its revision
		/// and file rows follow through the foreign keys' update cascade.
		/// </summary>
		public void FixGuids()
		{
			statusChanged(0, "Repairing project GUIDs...");
			int count = 0;
			try
			{
				using (SqlConnection cnn = new SqlConnection(_connectionString))
				{
					cnn.Open();
					// The primary key lets one row at most hold the empty GUID.
					using (SqlCommand cmd = new SqlCommand("UPDATE [dbo].[ProjectInfo] SET [ID] = @ID WHERE [ID] = @Empty", cnn))
					{
						cmd.Parameters.AddWithValue("@ID", Guid.NewGuid());
						cmd.Parameters.AddWithValue("@Empty", Guid.Empty);
						count = cmd.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				warning(string.Format("Project GUIDs could not be repaired: {0}", ex.Message));
			}
			statusChanged(100, string.Format("{0} project GUID(s) repaired.", count));
		}

		/// <summary>
		/// Creates the indexes of the file manager tables that do not exist yet.
		/// </summary>
		public void CreateIndexes()
		{
			for (int i = 0; i < _indexes.GetLength(0); i++)
			{
				statusChanged(i * 100 / _indexes.GetLength(0), string.Format("Creating index {0}...", _indexes[i, 0]));
				try
				{
					using (SqlConnection cnn = new SqlConnection(_connectionString))
					using (SqlCommand cmd = new SqlCommand(string.Format(
						"IF NOT EXISTS (SELECT * FROM sys.indexes WHERE name = @Name) CREATE INDEX [{0}] ON [dbo].[{1}] ({2})",
						_indexes[i, 0], _indexes[i, 1], _indexes[i, 2]), cnn))
					{
						cmd.Parameters.AddWithValue("@Name", _indexes[i, 0]);
						cnn.Open();
						cmd.ExecuteNonQuery();
					}
				}
				catch (Exception ex)
				{
					warning(string.Format("Index {0} could not be created: {1}", _indexes[i, 0], ex.Message));
				}
			}
			statusChanged(100, "Indexes created.");
		}
	}
}
