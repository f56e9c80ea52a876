// Stands in for SQL Server 2005 Express's setup program (SQLEXPR.EXE) that the wizard's
// EmbeddedInstall runs silently. It checks the silent-install arguments as setup does and answers
// with setup's exit code (0 installed, 1639 a bad command line); it installs nothing.
using System;
using System.Collections.Generic;

static class Program
{
	static int Main(string[] args)
	{
		bool silent = false;
		Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		foreach (string arg in args)
		{
			int eq = arg.IndexOf('=');
			if (eq > 0)
				values[arg.Substring(0, eq)] = arg.Substring(eq + 1);
			else if (arg.Equals("/qn", StringComparison.OrdinalIgnoreCase) || arg.Equals("/qb", StringComparison.OrdinalIgnoreCase))
				silent = true;
			else
				return Fail("unknown argument " + arg);
		}
		string name, mode, pwd;
		if (!silent)
			return Fail("no /qn or /qb: the stand-in only installs silently");
		if (!values.TryGetValue("INSTANCENAME", out name) || name.Length == 0 || !values.ContainsKey("ADDLOCAL"))
			return Fail("INSTANCENAME and ADDLOCAL are required");
		if (values.TryGetValue("SECURITYMODE", out mode) && mode.Equals("SQL", StringComparison.OrdinalIgnoreCase)
			&& (!values.TryGetValue("SAPWD", out pwd) || pwd.Length == 0))
			return Fail("SECURITYMODE=SQL needs SAPWD");
		Console.WriteLine("SQL Server Express setup: instance {0} ({1}) installed.", name, values["ADDLOCAL"]);
		return 0;
	}

	static int Fail(string message)
	{
		Console.Error.WriteLine("SQL Server Express setup: " + message);
		return 1639;
	}
}
