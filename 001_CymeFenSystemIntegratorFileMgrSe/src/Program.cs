using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using CymeFen.SystemIntegrator.FileMgr.Server.Properties;

namespace CymeFen.SystemIntegrator.FileMgr.Server
{
    /// <summary>
    /// The service program CymeFen.Services: hosts FileMgrService at the endpoint of its config
    /// until the process is stopped.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Settings settings = Settings.Default;
            // Mono's settings provider does not read a connection-string setting from the
            // connectionStrings section, so the entry the wizard writes is copied over here.
            ConnectionStringSettings connection = ConfigurationManager.ConnectionStrings[typeof(Settings).FullName + ".CymeFenProjects50ConnectionString"];
            if (connection != null)
                settings["CymeFenProjects50ConnectionString"] = connection.ConnectionString;
            string projectRoot = ConfigurationManager.AppSettings["ProjectRootFolder"];
            if (!string.IsNullOrEmpty(projectRoot))
                settings.ProjectRootFolder = projectRoot;
            // Relative folders and files are taken beside the program.
            settings.ProjectRootFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.ProjectRootFolder);
            settings.ConfigurationFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.ConfigurationFileName);

            ServiceHost host = new ServiceHost(new FileMgrService());
            host.Open();
            foreach (ServiceEndpoint endpoint in host.Description.Endpoints)
                Trace.TraceInformation("FileMgrService listening on {0}, projects in {1}", endpoint.Address, settings.ProjectRootFolder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
