// Stand-in for the product's client program (the navigator) that the admin console's
// /registerandopennav opens: a plain window that shows it was opened, and when.
using System;
using System.Windows.Forms;

static class Navigator
{
	[STAThread]
	static void Main(string[] args)
	{
		string text = "Navigator opened at " + DateTime.Now + (args.Length > 0 ? " with " + string.Join(" ", args) : "");
		Console.WriteLine(text);
		Form f = new Form { Text = "Navigator", Width = 420, Height = 120 };
		f.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
		Application.Run(f);
	}
}
