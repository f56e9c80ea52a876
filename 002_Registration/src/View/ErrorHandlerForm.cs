/*
 * Logs the error through Trace as soon as the form is constructed, whether or not it is then
 * shown, and lays out the message, a read-only box with the source and the full exception text,
 * and an OK button.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Registration.View
{
	/// <summary>Shows an error's message, with its source and details below.</summary>
	public class ErrorHandlerForm : Form
	{
		public ErrorHandlerForm(string source, Exception exception, string message)
		{
			Trace.TraceError("{0}: {1}\r\n{2}", source, message, exception);
			Text = "Error";
			ClientSize = new Size(480, 260);
			StartPosition = FormStartPosition.CenterScreen;
			// Concatenating the exception uses its ToString, so the box holds type, message and
			// stack trace; anchoring all four sides lets it grow with the form.
			TextBox details = new TextBox { Multiline = true, ReadOnly = true, TabStop = false, ScrollBars = ScrollBars.Both, Location = new Point(12, 50), Size = new Size(456, 165),
				Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Text = "Source: " + source + Environment.NewLine + exception };
			Button ok = new Button { Text = "OK", Location = new Point(393, 225), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.OK };
			Controls.AddRange(new Control[] { new Label { Text = message, Location = new Point(12, 12), Size = new Size(456, 35) }, details, ok });
			AcceptButton = ok;
		}
	}
}
