using System;
using System.Diagnostics;

namespace SQLExpressInstaller
{
	/// <summary>
	/// Installs SQL Server Express on this machine by running its setup program silently.
	/// </summary>
	public class EmbeddedInstall
	{
		/// <summary>The instance to install; empty for the default instance.</summary>
		public string InstanceName { get; set; }
		/// <summary>The setup program.</summary>
		public string SetupFileLocation { get; set; }
		/// <summary>The password of the sa login (the instance gets mixed-mode authentication).</summary>
		public string SysadminPassword { get; set; }

		/// <summary>
		/// Runs the setup program and waits for it.
		/// </summary>
		/// <returns>True when setup succeeded (exit code 0).</returns>
		public bool InstallExpress()
		{
			string args = string.Format("/qn ADDLOCAL=SQL_Engine INSTANCENAME={0} SECURITYMODE=SQL SAPWD=\"{1}\" DISABLENETWORKPROTOCOLS=0",
				string.IsNullOrEmpty(InstanceName) ? "MSSQLSERVER" : InstanceName, SysadminPassword);
			try
			{
				ProcessStartInfo info = new ProcessStartInfo(SetupFileLocation, args);
				info.UseShellExecute = false;
				using (Process setup = Process.Start(info))
				{
					setup.WaitForExit();
					Trace.TraceInformation("{0} exited with code {1}.", SetupFileLocation, setup.ExitCode);
					return setup.ExitCode == 0;
				}
			}
			catch (Exception ex)
			{
				Trace.TraceError("Running {0} failed: {1}", SetupFileLocation, ex.Message);
				return false;
			}
		}
	}
}
