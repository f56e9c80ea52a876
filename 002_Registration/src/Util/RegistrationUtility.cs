using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Registration.Properties;

namespace Registration.Util
{
	/// <summary>The registration server's answer for this machine.</summary>
	public class RegistrationInfo
	{
		public bool IsRegistered;
		public string Message;
	}

	/// <summary>
	/// Talks to the vendor's registration server (setting RegistrationServer): a form posted over
	/// HTTP, answered 2xx when accepted and with an error status and its reason otherwise.
	/// </summary>
	public static class RegistrationUtility
	{
		/// <summary>Asks the registration server whether this machine's copy is registered.</summary>
		public static RegistrationInfo Registered()
		{
			return Post("status", "machine=" + Uri.EscapeDataString(Environment.MachineName));
		}

		/// <summary>Sends this machine's registration.</summary>
		public static RegistrationInfo Register(string name, string company, string email)
		{
			return Post("", "machine=" + Uri.EscapeDataString(Environment.MachineName) + "&name=" + Uri.EscapeDataString(name)
				+ "&company=" + Uri.EscapeDataString(company) + "&email=" + Uri.EscapeDataString(email));
		}

		private static RegistrationInfo Post(string path, string form)
		{
			RegistrationInfo ri = new RegistrationInfo();
			try
			{
				Uri server = new Uri(Settings.Default.RegistrationServer + path);
				// Only an HTTP server's 2xx answer counts; WebClient would also "answer" for a file:// address.
				if (server.Scheme != Uri.UriSchemeHttp && server.Scheme != Uri.UriSchemeHttps)
					throw new WebException("The registration server must be an HTTP or HTTPS address: " + server);
				using (WebClient wc = new WebClient())
				{
					wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
					ri.Message = wc.UploadString(server, form);
					ri.IsRegistered = true;
				}
			}
			catch (WebException ex)
			{
				ri.Message = ex.Message;
				if (ex.Response != null)
					using (StreamReader r = new StreamReader(ex.Response.GetResponseStream()))
						ri.Message = r.ReadToEnd();
			}
			Trace.TraceInformation("Registration server ({0}): {1}", path, ri.Message);
			return ri;
		}
	}
}
