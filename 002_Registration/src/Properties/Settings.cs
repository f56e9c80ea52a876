using System.Configuration;

namespace Registration.Properties {
    
    internal sealed partial class Settings {
        
        /// <summary>
        /// The connection string the wizard writes is taken from the connectionStrings section, as the
        /// .NET settings provider does for a connection-string setting; Mono's provider leaves it unread.
        /// </summary>
        protected override void OnSettingsLoaded(object sender, SettingsLoadedEventArgs e) {
            base.OnSettingsLoaded(sender, e);
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["Registration.Properties.Settings.CymeFenUsers50ConnectionString"];
            if (cs != null) {
                this["CymeFenUsers50ConnectionString"] = cs.ConnectionString;
            }
        }
    }
}
