/*
 * Collects a name, company and e-mail, sends them through RegistrationUtility.Register and shows
 * the server's answer in the status label. Initialize fills the same label from a status fetched
 * by the caller and must get a non-null RegistrationInfo. The dialog closes itself only after a
 * registration is accepted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Registration.Util
{
	/// <summary>Shows this machine's registration state and sends its registration to the registration server.</summary>
	public class RegistrationForm : Form
	{
		private TextBox txtName, txtCompany, txtEmail;
		private Label lblStatus;

		public RegistrationForm()
		{
			Text = "Product Registration";
			ClientSize = new Size(360, 200);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			txtName = Field("Name:", 15);
			txtCompany = Field("Company:", 45);
			txtEmail = Field("E-mail:", 75);
			lblStatus = new Label { Location = new Point(12, 105), Size = new Size(336, 50) };
			Button register = new Button { Text = "Register", Location = new Point(192, 165) };
			register.Click += new EventHandler(register_Click);
			Button close = new Button { Text = "Close", Location = new Point(273, 165), DialogResult = DialogResult.Cancel };
			Controls.AddRange(new Control[] { lblStatus, register, close });
			AcceptButton = register;
			CancelButton = close;
		}

		/// <summary>
		/// Puts the caption 3 px lower than its box so the texts line up, and adds both to the
		/// form; rows at y 15, 45 and 75 sit 30 px apart.
		/// </summary>
		private TextBox Field(string label, int y)
		{
			TextBox t = new TextBox { Location = new Point(90, y), Width = 258 };
			Controls.Add(new Label { Text = label, Location = new Point(12, y + 3), AutoSize = true });
			Controls.Add(t);
			return t;
		}

		public void Initialize(RegistrationInfo ri)
		{
			lblStatus.Text = ri.IsRegistered ? "This copy is registered." : "Not registered: " + ri.Message;
		}

		private void register_Click(object sender, EventArgs e)
		{
			RegistrationInfo ri = RegistrationUtility.Register(txtName.Text, txtCompany.Text, txtEmail.Text);
			Initialize(ri);
			// A refused or failed post leaves the dialog open, with the server's reason or the
			// network error shown through Initialize.
			if (ri.IsRegistered)
				Close();
		}
	}
}
