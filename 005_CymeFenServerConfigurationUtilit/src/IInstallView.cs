using CymeFen.Server.ConfigurationUtility.Entity;

namespace CymeFen.Server.ConfigurationUtility.Views
{
	/// <summary>
	/// A page of the server configuration wizard.
	/// </summary>
	public interface IInstallView
	{
		/// <summary>
		/// Initializes the view.
		/// </summary>
		/// <param name="p">Installation parameters.</param>
		void Init(InstallationParameters p);

		/// <summary>
		/// Performs validation of the view.
		/// </summary>
		/// <returns>True if the view is valid.</returns>
		bool ValidateView();
	}
}
