/*
 * Checks the typed user name and password through the presenter. On success, the login hides and
 * the console opens without blocking; closing the console then closes the login. A refusal shows a
 * message, and a failure shows the error dialog; both leave the login open for another try. Saved
 * credentials are only read here, never written.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Registration.Properties;

namespace Registration.View
{
	/// <summary>The administrator's login; opens the console through the presenter.</summary>
	public class LoginView : Form
	{
		private Presenter.Presenter _presenter;
		private TextBox txtUser = new TextBox { Name = "txtUser", Location = new Point(90, 15), Width = 190 };
		private TextBox txtPassword = new TextBox { Name = "txtPassword", Location = new Point(90, 45), Width = 190, UseSystemPasswordChar = true };
		private Label lblMessage = new Label { Name = "lblMessage", Location = new Point(12, 75), Size = new Size(268, 20), ForeColor = Color.DarkRed };

		public LoginView(Presenter.Presenter presenter)
		{
			_presenter = presenter;
			Text = "Server Administration Login";
			ClientSize = new Size(295, 135);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Button login = new Button { Text = "Login", Name = "login", Location = new Point(124, 100) };
			login.Click += new EventHandler(login_Click);
			Button cancel = new Button { Text = "Cancel", Location = new Point(205, 100) };
			cancel.Click += delegate { Close(); };
			Controls.AddRange(new Control[] { new Label { Text = "User name:", Location = new Point(12, 18), AutoSize = true }, txtUser,
				new Label { Text = "Password:", Location = new Point(12, 48), AutoSize = true }, txtPassword, lblMessage, login, cancel });
			AcceptButton = login;
			// adminPassword is read as Base64 of the password's UTF-8 bytes protected with DPAPI
			// for the current Windows user, with no extra entropy.
			if (Settings.Default.RememberCredentials)
			{
				txtUser.Text = Settings.Default.adminUserName;
				try
				{
					// A value that is not Base64, or was not protected by this user, throws; the
					// catch below leaves the password box empty.
					txtPassword.Text = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(Settings.Default.adminPassword), null, DataProtectionScope.CurrentUser));
				}
				catch (Exception)
				{
					// Not saved encrypted (earlier versions kept it as plain text): left to be typed.
				}
			}
		}

		private void login_Click(object sender, EventArgs e)
		{
			try
			{
				// Only the user name is trimmed; the password is passed exactly as typed, so
				// spaces in it count.
				CoProfile console = _presenter.ShowCompanyProfileForUser(txtUser.Text.Trim(), txtPassword.Text);
				if (console == null)
				{
					lblMessage.Text = "The user name or password is not valid.";
					return;
				}
				// The login stays hidden while the console runs and closes with it.
				console.FormClosed += delegate { Close(); };
				// The form is hidden rather than closed so it stays alive for the FormClosed
				// handler above to close it later.
				Hide();
				console.Show();
			}
			catch (Exception ex)
			{
				// Database or connection errors from the presenter land here and are shown over
				// the login, which stays open.
				using (ErrorHandlerForm error = new ErrorHandlerForm(ex.Source, ex, "The login could not be checked."))
					error.ShowDialog(this);
			}
		}
	}
}
