namespace CymeFen.Server.ConfigurationUtility.Util
{
	/// <summary>
	/// The progress notifications of the wizard's pages.
	/// </summary>
	public static class InstallUtilities
	{
		/// <summary>
		/// Reports the configuration's progress.
		/// </summary>
		/// <param name="percent">Percent complete, 0 to 100.</param>
		/// <param name="message">What is being done.</param>
		public delegate void InitializationHandler(int percent, string message);

		/// <summary>
		/// Reports the SQL Server Express installation's progress.
		/// </summary>
		/// <param name="message">What is being done; empty when it is over.</param>
		public delegate void SqlServerExpressInstallationProgressHandler(string message);
	}
}
