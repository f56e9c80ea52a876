// Stands in for the Windows service control manager behind System.ServiceProcess.ServiceController,
// which Mono leaves unimplemented. A service is a program beside this library (the file manager
// service CymeFenFileMgrService is CymeFen.Services.exe); Start runs it under mono, Stop sends it
// SIGTERM, and a pid file in the temp folder keeps its state across processes.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
	/// <summary>The states of a service.</summary>
	public enum ServiceControllerStatus
	{
		Stopped = 1,
		StartPending = 2,
		Running = 4
	}

	/// <summary>A service of this machine, by name.</summary>
	public class ServiceController
	{
		private static readonly Dictionary<string, string> Programs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "CymeFenFileMgrService", "CymeFen.Services.exe" }
		};

		public ServiceController(string name)
		{
			ServiceName = name;
		}

		public string ServiceName { get; private set; }

		private string Program
		{
			get
			{
				string exe;
				if (!Programs.TryGetValue(ServiceName, out exe) || !File.Exists(exe = Path.Combine(Path.GetDirectoryName(typeof(ServiceController).Assembly.Location), exe)))
					throw new InvalidOperationException(string.Format("Service {0} was not found on computer '.'.", ServiceName));
				return exe;
			}
		}

		private string PidFile
		{
			get { return Path.Combine(Path.GetTempPath(), ServiceName + ".pid"); }
		}

		private Process Running()
		{
			try
			{
				Process p = Process.GetProcessById(int.Parse(File.ReadAllText(PidFile)));
				return p.HasExited ? null : p;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public ServiceControllerStatus Status
		{
			get { return Program != null && Running() != null ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
		}

		public void Start()
		{
			string exe = Program;
			if (Running() != null)
				throw new InvalidOperationException(string.Format("Cannot start service {0} on computer '.': it is running.", ServiceName));
			ProcessStartInfo info = new ProcessStartInfo("/bin/sh", "-c 'exec mono \"$0\" </dev/null >>\"$0.log\" 2>&1' \"" + exe + "\"");
			info.UseShellExecute = false;
			File.WriteAllText(PidFile, Process.Start(info).Id.ToString());
		}

		public void Stop()
		{
			Process p = Running();
			if (p == null)
				throw new InvalidOperationException(string.Format("Cannot stop service {0} on computer '.': it is not running.", ServiceName));
			Process.Start("kill", p.Id.ToString()).WaitForExit();
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			DateTime end = DateTime.UtcNow + timeout;
			while (Status != desiredStatus)
			{
				if (DateTime.UtcNow > end)
					throw new TimeoutException("Time out has expired and the operation has not been completed.");
				Thread.Sleep(250);
			}
		}

		public static ServiceController[] GetServices()
		{
			List<ServiceController> services = new List<ServiceController>();
			foreach (string name in Programs.Keys)
				services.Add(new ServiceController(name));
			return services.ToArray();
		}
	}
}
