using System;
using System.Drawing;
using System.Windows.Forms;

namespace CymeFen.Server.ConfigurationUtility
{
	/// <summary>
	/// Shows an error: its message and the exception's details.
	/// </summary>
	public class ErrorHandlerForm : Form
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ErrorHandlerForm"/> class.
		/// </summary>
		/// <param name="owner">The control the error happened in.</param>
		/// <param name="exception">The exception.</param>
		/// <param name="message">What failed.</param>
		public ErrorHandlerForm(Control owner, Exception exception, string message)
		{
			Label label = new Label();
			TextBox details = new TextBox();
			Button ok = new Button();
			Text = "Error";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(480, 260);
			label.SetBounds(12, 12, 456, 36);
			label.Text = message + "\r\n" + exception.Message;
			details.SetBounds(12, 52, 456, 160);
			details.Multiline = details.ReadOnly = true;
			details.ScrollBars = ScrollBars.Both;
			details.Text = exception.ToString();
			ok.SetBounds(393, 224, 75, 25);
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			AcceptButton = ok;
			Controls.AddRange(new Control[] { ok, label, details });
			if (owner != null)
				Owner = owner.FindForm();
		}
	}
}
