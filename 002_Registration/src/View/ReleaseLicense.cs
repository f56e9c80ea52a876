/*
 * Id must be set before the dialog is shown. Its setter stores the licence number and rewrites the
 * prompt. Release frees that licence and closes; Cancel or Escape closes without a call. Because
 * Close on a modal form yields Cancel, a modal caller gets the same DialogResult from both
 * buttons.
 */
using System.Drawing;
using System.Windows.Forms;
using CymeFen.SystemIntegrator.Registration.Client;

namespace Registration.View
{
	/// <summary>Asks, then frees licence Id from the user or machine holding it, and closes.</summary>
	public class ReleaseLicense : Form
	{
		private int _id;
		private Label lblPrompt = new Label { Location = new Point(12, 12), Size = new Size(296, 40) };

		public ReleaseLicense()
		{
			Text = "Release License";
			ClientSize = new Size(320, 95);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Button release = new Button { Text = "Release", Name = "release", Location = new Point(152, 60) };
			// If Id was never set, _id is still 0, and Release is called with 0.
			release.Click += delegate { new SILicenseManager().Release(_id); Close(); };
			Button cancel = new Button { Text = "Cancel", Location = new Point(233, 60), DialogResult = DialogResult.Cancel };
			Controls.AddRange(new Control[] { lblPrompt, release, cancel });
			CancelButton = cancel;
		}

		public int Id
		{
			get { return _id; }
			set { _id = value; lblPrompt.Text = "Release license " + value + " from the user or machine holding it?"; }
		}
	}
}
