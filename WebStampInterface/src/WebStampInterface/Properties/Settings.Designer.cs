namespace WebStampInterface.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://webstampint2.post.ch/business/soap_v2/user/index.php?class=wsws_soap_api_v2")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string WebStampInterface_ch_post_ssoint_ws_wsws_soap_api_v2 {
            get {
                return ((string)(this["WebStampInterface_ch_post_ssoint_ws_wsws_soap_api_v2"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://webstampint2.post.ch/business/soap_v3/literal/user/")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string WebStampInterface_ch_post_ssoint_wspartner_wsws_soap_api_v3Service {
            get {
                return ((string)(this["WebStampInterface_ch_post_ssoint_wspartner_wsws_soap_api_v3Service"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://wsredesignint2.post.ch/wsws/soap/v6")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string WebStampInterface_ch_post_wsredesignint21_wsws_soap_api_v6Service {
            get {
                return ((string)(this["WebStampInterface_ch_post_wsredesignint21_wsws_soap_api_v6Service"]));
            }
        }
    }
}
