/*
 * Runs the configuration wizard as just its final page. Parse fills the installation parameters
 * from /name:value arguments or same-named settings and roots their paths at the program folder.
 * Main then hosts the page in a plain form whose progress events drive a bar and a label. Finish
 * closes the form only once the page validates, and the exit code is 0 only when the parameters
 * end marked complete.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using CymeFen.Server.ConfigurationUtility.Entity;
using CymeFen.Server.ConfigurationUtility.Properties;
using CymeFen.Server.ConfigurationUtility.Views;

namespace CymeFen.Server.ConfigurationUtility
{
	public static class Program
	{
		/// <summary>
		/// The wizard's start: its last page, with the values of the pages before it taken from the
		/// command line as <c>/name:value</c> (a property of <see cref="InstallationParameters"/> or of
		/// its database), each defaulting to the setting of that name.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			InstallationParameters p = Parse(args);

			ServerFinishAndUpdate page = new ServerFinishAndUpdate();
			ProgressBar bar = new ProgressBar();
			Label status = new Label();
			Button finish = new Button();
			Form form = new Form();
			form.Text = "Server Configuration Wizard";
			form.ClientSize = new System.Drawing.Size(472, 270);
			page.SetBounds(0, 0, 472, 196);
			status.SetBounds(12, 200, 448, 20);
			bar.SetBounds(12, 222, 448, 14);
			finish.SetBounds(385, 240, 75, 25);
			finish.Text = "Finish";
			form.AcceptButton = finish;
			form.Controls.AddRange(new Control[] { page, status, bar, finish });

			page.InitializationProgress += delegate(int percent, string message)
			{
				// ProgressBar.Value throws outside 0 to 100, so a report of 120 shows as 100 and
				// -5 as 0.
				bar.Value = Math.Max(0, Math.Min(100, percent));
				status.Text = message;
				// Processes pending window messages so the new value and text get painted while
				// the caller keeps working.
				Application.DoEvents();
			};
			page.SqlServerExpressInstallationProgress += delegate(string message)
			{
				status.Text = message;
				Application.DoEvents();
			};
			finish.Click += delegate
			{
				// Disabled during validation because the DoEvents calls in the progress handlers
				// could otherwise deliver a second click and re-enter ValidateView.
				finish.Enabled = false;
				if (page.ValidateView())
					form.Close();
				finish.Enabled = true;
			};
			page.Init(p);
			Application.Run(form);
			return p.CompletedSuccessfully ? 0 : 1;
		}

		/// <summary>
		/// Reads the installation parameters from <c>/name:value</c> arguments and the settings.
		/// </summary>
		public static InstallationParameters Parse(string[] args)
		{
			Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string arg in args)
			{
				// Only the first colon splits, so /InstallerSource:C:\Setup gives key
				// InstallerSource and value C:\Setup; a later argument of the same name replaces
				// an earlier one.
				int colon = arg.IndexOf(':');
				if (arg.StartsWith("/") && colon > 0)
					values[arg.Substring(1, colon - 1)] = arg.Substring(colon + 1);
			}
			InstallationParameters p = new InstallationParameters();
			foreach (object o in new object[] { p, p.InstallDatabase })
				foreach (PropertyInfo prop in o.GetType().GetProperties())
				{
					string value;
					if (!prop.CanWrite)
						continue;
					// The invariant culture makes /Version:5.5 read as 5.5 on any locale, and a
					// value that does not convert throws; a property with neither an argument nor
					// a setting keeps its initial value.
					if (values.TryGetValue(prop.Name, out value))
						prop.SetValue(o, Convert.ChangeType(value, prop.PropertyType, CultureInfo.InvariantCulture), null);
					else if (Settings.Default.Properties[prop.Name] != null)
						prop.SetValue(o, Settings.Default[prop.Name], null);
				}
			// Relative paths land under the program folder, e.g. Projects becomes
			// StartupPath\Projects, while Path.Combine returns a rooted path as given.
			p.AppDirectory = Path.Combine(Application.StartupPath, p.AppDirectory ?? string.Empty);
			p.InstallerSource = Path.Combine(Application.StartupPath, p.InstallerSource ?? string.Empty);
			p.ProjectRootDirectory = Path.Combine(Application.StartupPath, p.ProjectRootDirectory);
			p.ProductRootDirectory = Path.Combine(Application.StartupPath, p.ProductRootDirectory);
			// Runs after the project root is resolved, so a bare FileMgrCache.xml ends up inside
			// that folder.
			p.CacheFilePath = Path.Combine(p.ProjectRootDirectory, p.CacheFilePath);
			return p;
		}
	}
}
