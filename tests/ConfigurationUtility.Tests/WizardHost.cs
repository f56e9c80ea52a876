using System;
using System.Linq;
using System.Windows.Forms;

namespace CymeFen.Server.ConfigurationUtility.Tests
{
	/// <summary>
	/// Runs the wizard's start from the tests' folder (Mono's Application.StartupPath is the folder of
	/// the program a process starts): writes the window's texts, presses Finish once, writes and closes
	/// each dialog, and closes the window when the configuration has not closed it.
	/// </summary>
	static class WizardHost
	{
		[STAThread]
		static int Main(string[] args)
		{
			bool pressed = false;
			Timer dialogs = new Timer();
			dialogs.Interval = 200;
			dialogs.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Skip(1).ToList())
				{
					Console.WriteLine("dialog: {0}: {1}", dialog.Text, Texts(dialog));
					dialog.Close();
				}
			};
			dialogs.Start();
			Application.Idle += delegate
			{
				if (pressed || Application.OpenForms.Count == 0)
					return;
				pressed = true;
				Form window = Application.OpenForms[0];
				Console.WriteLine("window: {0}", Texts(window.Controls[0]));
				window.Controls.OfType<Button>().Single().PerformClick();
				if (!window.IsDisposed)
					window.Close();
			};
			return (int)typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { args });
		}

		static string Texts(Control control)
		{
			return string.Join(" | ", control.Controls.Cast<Control>().Select(c => c.Text));
		}
	}
}
