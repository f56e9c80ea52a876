using System;
using System.Configuration;
using System.ServiceModel.Configuration;

namespace CymeFen.Server.ConfigurationUtility.Util
{
	/// <summary>
	/// Writes connection strings, application settings and the service endpoint into a program's
	/// config file.
	/// </summary>
	public class ConfigurationBuilder
	{
		private Configuration _config;

		/// <summary>
		/// Starts on an open configuration.
		/// </summary>
		/// <param name="config">The configuration.</param>
		public void BuildConfig(Configuration config)
		{
			_config = config;
		}

		/// <summary>
		/// Starts on the config file of a program.
		/// </summary>
		/// <param name="exePath">The program; its config file is <c>exePath.config</c>.</param>
		public void BuildConfig(string exePath)
		{
			ExeConfigurationFileMap map = new ExeConfigurationFileMap();
			map.ExeConfigFilename = exePath + ".config";
			_config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
		}

		/// <summary>
		/// Sets a connection string, adding it when missing.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		/// <param name="name">Its name.</param>
		public void SetConnection(string connectionString, string name)
		{
			ConnectionStringSettings setting = _config.ConnectionStrings.ConnectionStrings[name];
			if (setting == null)
				_config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(name, connectionString, "System.Data.SqlClient"));
			else
				setting.ConnectionString = connectionString;
		}

		/// <summary>
		/// Sets an application setting, adding it when missing.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		public void SetAppSetting(string key, string value)
		{
			KeyValueConfigurationElement setting = _config.AppSettings.Settings[key];
			if (setting == null)
				_config.AppSettings.Settings.Add(key, value);
			else
				setting.Value = value;
		}

		/// <summary>
		/// Sets the address of the endpoints of the services the configuration hosts.
		/// </summary>
		/// <param name="endpoint">The address.</param>
		public void SetServiceEnpoint(string endpoint)
		{
			foreach (ServiceElement service in ServiceModelSectionGroup.GetSectionGroup(_config).Services.Services)
				foreach (ServiceEndpointElement element in service.Endpoints)
					element.Address = new Uri(endpoint);
		}

		/// <summary>
		/// Saves the changes into the config file.
		/// </summary>
		public void Save()
		{
			_config.Save(ConfigurationSaveMode.Modified);
		}
	}
}
