using System.Drawing;
using System.Windows.Forms;
using CymeFen.SystemIntegrator.Registration.Client;

namespace Registration.View
{
	/// <summary>One licence: what it is, and the user or machine holding it (edited and saved here).</summary>
	public class LicenseDetailView : ViewBase
	{
		private ActiveLicense _license;
		private Label lblLicense = new Label { Location = new Point(12, 12), Size = new Size(400, 80) };
		private TextBox txtAssignedTo = new TextBox { Location = new Point(100, 97), Width = 200 };

		public LicenseDetailView()
		{
			HeaderTitle = FormTitle = "License Detail";
			Controls.AddRange(new Control[] { lblLicense, new Label { Text = "Assigned to:", Location = new Point(12, 100), AutoSize = true }, txtAssignedTo });
		}

		/// <summary>The shown licence's id; 0 when none.</summary>
		public int Id { get; private set; }

		public void PopulateControl(ActiveLicense lic)
		{
			_license = lic;
			Id = lic == null ? 0 : lic.Id;
			lblLicense.Text = lic == null ? "No license selected." : string.Format("License: {0}\nNumber: {1}\nType: {2}\nInstall: {3}\nAttached to: {4}",
				lic.Name, lic.Id, lic.LicenseType.ToString().Replace('_', ' '), lic.InstallType.ToString().Replace('_', ' '), lic.ParentId == lic.Id ? "-" : lic.ParentId.ToString());
			txtAssignedTo.Text = lic == null ? "" : lic.AssignedTo;
			txtAssignedTo.Enabled = lic != null;
		}

		/// <summary>Saves the holder typed in; false when no licence is shown.</summary>
		public bool UpdateLicense()
		{
			if (_license == null)
				return false;
			_license.AssignedTo = txtAssignedTo.Text.Trim().Length > 0 ? txtAssignedTo.Text.Trim() : null;
			return new SILicenseManager().Update(_license);
		}

		public override void RefreshControl()
		{
			PopulateControl(Id == 0 ? null : new SILicenseManager().GetLicense(Id));
		}
	}
}
