namespace CymeFen.Server.ConfigurationUtility.Properties {
    
    /// <summary>
    /// The wizard's settings: the names and files it installs and writes, and the defaults of the
    /// values that the wizard's pages collect (the start takes them from its command line).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFenData")]
        public string DBUser {
            get {
                return ((string)(this["DBUser"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFen55")]
        public string DBPwd {
            get {
                return ((string)(this["DBPwd"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFenSa55")]
        public string SAPwd {
            get {
                return ((string)(this["SAPwd"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFenUsers50")]
        public string UsersSchema {
            get {
                return ((string)(this["UsersSchema"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFenProducts50")]
        public string ProductSchema {
            get {
                return ((string)(this["ProductSchema"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFenProjects50")]
        public string ProjectSchema {
            get {
                return ((string)(this["ProjectSchema"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFenUsers50.sql")]
        public string UsersSchemaFile {
            get {
                return ((string)(this["UsersSchemaFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFenProducts50.sql")]
        public string ProductSchemaFile {
            get {
                return ((string)(this["ProductSchemaFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFenProjects50.sql")]
        public string ProjectSchemaFile {
            get {
                return ((string)(this["ProjectSchemaFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFenUsers55.sql")]
        public string UsersSchemaFile55 {
            get {
                return ((string)(this["UsersSchemaFile55"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFenProjects55.sql")]
        public string ProjectSchemaFile55 {
            get {
                return ((string)(this["ProjectSchemaFile55"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Registration.Properties.Settings.CymeFenUsers50ConnectionString")]
        public string LicenseConn {
            get {
                return ((string)(this["LicenseConn"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFen.SystemIntegrator.FileMgr.Server.Properties.Settings.CymeFenProjects50ConnectionString")]
        public string ProjectConn {
            get {
                return ((string)(this["ProjectConn"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Registration.Properties.Settings.CymeFenProducts50ConnectionString")]
        public string ProductConn {
            get {
                return ((string)(this["ProductConn"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Registration.exe")]
        public string AdminConsoleExe {
            get {
                return ((string)(this["AdminConsoleExe"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFen.Services.exe")]
        public string ServiceExe {
            get {
                return ((string)(this["ServiceExe"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProjectRootFolder")]
        public string ProjectRoot {
            get {
                return ((string)(this["ProjectRoot"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProductRootFolder")]
        public string ProductRoot {
            get {
                return ((string)(this["ProductRoot"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ClientServerConfiguration.xml")]
        public string ClientConfigTemplate {
            get {
                return ((string)(this["ClientConfigTemplate"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CymeFenFileMgrService")]
        public string ServiceName {
            get {
                return ((string)(this["ServiceName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SQLEXPR.EXE")]
        public string SQLInstaller {
            get {
                return ((string)(this["SQLInstaller"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("localhost")]
        public string ServerName {
            get {
                return ((string)(this["ServerName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9000")]
        public int PortNumber {
            get {
                return ((int)(this["PortNumber"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Projects")]
        public string ProjectRootDirectory {
            get {
                return ((string)(this["ProjectRootDirectory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Products")]
        public string ProductRootDirectory {
            get {
                return ((string)(this["ProductRootDirectory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("localhost")]
        public string DbServerInstance {
            get {
                return ((string)(this["DbServerInstance"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsUpgradeInstall {
            get {
                return ((bool)(this["IsUpgradeInstall"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5.5")]
        public double Version {
            get {
                return ((double)(this["Version"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InstallNewDatabase {
            get {
                return ((bool)(this["InstallNewDatabase"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Install50DatabaseSchemas {
            get {
                return ((bool)(this["Install50DatabaseSchemas"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DropExistingDatabases {
            get {
                return ((bool)(this["DropExistingDatabases"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FileMgrCache.xml")]
        public string CacheFilePath {
            get {
                return ((string)(this["CacheFilePath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("admin")]
        public string AdminName {
            get {
                return ((string)(this["AdminName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AdminPwd {
            get {
                return ((string)(this["AdminPwd"]));
            }
        }
    }
}
