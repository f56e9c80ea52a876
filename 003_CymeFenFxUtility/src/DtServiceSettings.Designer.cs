namespace CymeFen.FxUtility {
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    public sealed class DtServiceSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static DtServiceSettings defaultInstance = ((DtServiceSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DtServiceSettings())));
        
        public static DtServiceSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CRMService")]
        public string CRMServiceEndpointName {
            get {
                return ((string)(this["CRMServiceEndpointName"]));
            }
            set {
                this["CRMServiceEndpointName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("net.tcp://localhost:9000/CRMService")]
        public string CRMServiceAddress {
            get {
                return ((string)(this["CRMServiceAddress"]));
            }
            set {
                this["CRMServiceAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FileManagerService")]
        public string FileManagerServiceEndpointName {
            get {
                return ((string)(this["FileManagerServiceEndpointName"]));
            }
            set {
                this["FileManagerServiceEndpointName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("net.tcp://localhost:9000/FileManagerService")]
        public string FileManagerServiceAddress {
            get {
                return ((string)(this["FileManagerServiceAddress"]));
            }
            set {
                this["FileManagerServiceAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LoginService")]
        public string LoginServiceEndpointName {
            get {
                return ((string)(this["LoginServiceEndpointName"]));
            }
            set {
                this["LoginServiceEndpointName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("net.tcp://localhost:9000/LoginService")]
        public string LoginServiceAddress {
            get {
                return ((string)(this["LoginServiceAddress"]));
            }
            set {
                this["LoginServiceAddress"] = value;
            }
        }
    }
}
