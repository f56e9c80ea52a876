namespace CymeFen.FileManager.Interface
{
	/// <summary>
	/// A revision of a file manager project.
	/// </summary>
	public interface IProjectRevisionInfo
	{
		/// <summary>
		/// Gets who the revision is checked out to, or an empty string.
		/// </summary>
		string CheckedOutTo { get; }
	}
}
