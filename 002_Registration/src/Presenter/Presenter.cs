using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CymeFen.SystemIntegrator.Registration.Client;
using Registration.Properties;
using Registration.View;

namespace Registration.Presenter
{
	public class Presenter
	{
		public LoginView Show()
		{
			return new LoginView(this);
		}

		/// <summary>
		/// The console for an administrator of ADMIN_USERS whose password matches the one the
		/// server configuration wizard stored; null when refused.
		/// </summary>
		public CoProfile ShowCompanyProfileForUser(string user, string password)
		{
			using (SqlConnection cnn = new SqlConnection(Settings.Default.CymeFenUsers50ConnectionString))
			using (SqlCommand cmd = new SqlCommand("SELECT AU_ID, AU_NAME FROM ADMIN_USERS WHERE AU_NAME = @name AND AU_PASSWORD = Convert(varbinary(50),@pwd)", cnn))
			{
				cmd.Parameters.Add("@name", SqlDbType.VarChar).Value = user ?? string.Empty;
				cmd.Parameters.Add("@pwd", SqlDbType.VarChar).Value = password ?? string.Empty;
				cnn.Open();
				using (SqlDataReader r = cmd.ExecuteReader())
				{
					if (!r.Read())
					{
						Trace.TraceWarning("Login refused for '{0}'.", user);
						return null;
					}
					GlobalCls.user = new User { Id = r.GetInt32(0), Name = r.GetString(1) };
				}
			}
			Trace.TraceInformation("'{0}' logged in.", user);
			return new CoProfile();
		}

		/// <summary>Starts the client program (setting NavigatorPath, beside the console).</summary>
		public void OpenNavigator()
		{
			string path = Path.Combine(Application.StartupPath, Settings.Default.NavigatorPath);
			Trace.TraceInformation("Opening {0}.", path);
			Process.Start(path);
		}
	}
}
