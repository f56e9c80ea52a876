using System.Diagnostics;
using System.IO;

namespace Registration.Util
{
	public static class SingleInstanceAppUtility
	{
		// Held open, with its first byte locked, for as long as this instance runs.
		private static FileStream _lock;

		/// <summary>
		/// True when another copy of this program is already running: that copy holds the lock on
		/// the program's lock file in the temp folder (a lock the system frees when its process ends).
		/// </summary>
		public static bool HasPriorInstance()
		{
			string path = Path.Combine(Path.GetTempPath(), Process.GetCurrentProcess().ProcessName + ".instance");
			FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			try
			{
				fs.Lock(0, 1);
				_lock = fs;
				return false;
			}
			catch (IOException)
			{
				fs.Dispose();
				Trace.TraceWarning("Another instance is running ({0} is locked).", path);
				return true;
			}
		}
	}
}
