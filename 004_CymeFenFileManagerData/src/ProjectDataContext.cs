/*
 * Maps the project, revision and file tables of the projects database for LINQ to SQL.
 * DataConverter opens one context for each cache solution, inserts the project and then calls
 * SubmitChanges.
 */
using System.Data.Linq;

namespace CymeFen.FileManager.Data
{
	/// <summary>
	/// The file manager tables of the projects database.
	/// </summary>
	public class ProjectDataContext : DataContext
	{
		public ProjectDataContext(string connectionString)
			: base(connectionString)
		{
		}

		public Table<ProjectInfo> ProjectInfos
		{
			get { return GetTable<ProjectInfo>(); }
		}

		public Table<ProjectRevisionInfo> ProjectRevisionInfos
		{
			get { return GetTable<ProjectRevisionInfo>(); }
		}

		public Table<ProjectFileInfo> ProjectFileInfos
		{
			get { return GetTable<ProjectFileInfo>(); }
		}
	}
}
