// Stand-in for the vendor's registration (licence) server that the admin console's
// RegistrationUtility posts to: it listens on this machine only and refuses every request,
// status or registration, with 403 and the reason. It registers nothing and issues no key.
// Start: mono bin/RegistrationServerStandIn.exe [port]   (default 8086, the console's RegistrationServer setting)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

static class RegistrationServerStandIn
{
	static void Main(string[] args)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://localhost:" + (args.Length > 0 ? args[0] : "8086") + "/register/");
		listener.Start();
		Console.WriteLine("Registration server stand-in listening on " + string.Join(" ", listener.Prefixes));
		while (true)
		{
			HttpListenerContext ctx = listener.GetContext();
			string form;
			using (StreamReader r = new StreamReader(ctx.Request.InputStream))
				form = r.ReadToEnd();
			string machine = HttpUtility.ParseQueryString(form)["machine"] ?? "unknown machine";
			string what = ctx.Request.Url.AbsolutePath.EndsWith("/status") ? "is not registered" : "cannot be registered";
			string answer = "The copy on " + machine + " " + what + ": this registration server accepts no registration.";
			Console.WriteLine("{0} {1} [{2}] -> 403 {3}", ctx.Request.HttpMethod, ctx.Request.Url.AbsolutePath, form, answer);
			byte[] body = Encoding.UTF8.GetBytes(answer);
			ctx.Response.StatusCode = 403;
			ctx.Response.ContentType = "text/plain; charset=utf-8";
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}
	}
}
