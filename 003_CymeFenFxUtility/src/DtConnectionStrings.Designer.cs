namespace CymeFen.FxUtility {
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    public sealed class DtConnectionStrings : global::System.Configuration.ApplicationSettingsBase {
        
        private static DtConnectionStrings defaultInstance = ((DtConnectionStrings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DtConnectionStrings())));
        
        public static DtConnectionStrings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=(local)\\DTOOLSV5;Initial Catalog=CymeFenProducts50;Persist Security " +
            "Info=True;User ID=CymeFenData;Password=PASSWORD_PLACEHOLDER")]
        public string Products {
            get {
                return ((string)(this["Products"]));
            }
            set {
                this["Products"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=(local)\\DTOOLSV5;Initial Catalog=CymeFenUsers50;Persist Security Info" +
            "=True;User ID=CymeFenData;Password=PASSWORD_PLACEHOLDER")]
        public string Users {
            get {
                return ((string)(this["Users"]));
            }
            set {
                this["Users"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=(local)\\DTOOLSV5;Initial Catalog=CymeFenProjects50;Persist Secur" +
            "ity Info=True;User ID=CymeFenData;Password=PASSWORD_PLACEHOLDER")]
        public string Projects {
            get {
                return ((string)(this["Projects"]));
            }
            set {
                this["Projects"] = value;
            }
        }
    }
}
