/*
 * Each class only sets its header and window title in its constructor, adds no controls and keeps
 * ViewBase's empty RefreshControl.
 */
namespace Registration.View
{
	// The views ViewManager creates; each shows its title alone.

	public class ProfileView : ViewBase
	{
		/// <summary>
		/// The chained assignment gives both titles one string, so the console's header and its
		/// window title read the same.
		/// </summary>
		public ProfileView() { HeaderTitle = FormTitle = "Company Profile"; }
	}

	public class UserAdmin : ViewBase
	{
		public UserAdmin() { HeaderTitle = FormTitle = "User Administration"; }
	}

	public class ManageAdminUserView : ViewBase
	{
		public ManageAdminUserView() { HeaderTitle = FormTitle = "Manage Admin Users"; }
	}

	public class ValidationLogView : ViewBase
	{
		public ValidationLogView() { HeaderTitle = FormTitle = "Validation Log"; }
	}

	public class DatabaseManager : ViewBase
	{
		public DatabaseManager() { HeaderTitle = FormTitle = "Database Manager"; }
	}

	public class ManageUsersAndPermissionView : ViewBase
	{
		public ManageUsersAndPermissionView() { HeaderTitle = FormTitle = "Manage Users and Permissions"; }
	}

	public class LicensesAssigned : ViewBase
	{
		public int SelectedLicense { get; set; }
		public LicensesAssigned() { HeaderTitle = FormTitle = "Assigned Licenses"; }
	}
}
