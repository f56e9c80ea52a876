namespace CymeFen.FileManager.Interface
{
	/// <summary>
	/// A file manager project.
	/// </summary>
	public interface IProjectInfo
	{
		/// <summary>
		/// Gets or sets the name the project is assigned to.
		/// </summary>
		string AssignedTo { get; set; }
	}
}
