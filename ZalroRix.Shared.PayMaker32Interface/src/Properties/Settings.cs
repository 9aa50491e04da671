/*
 * Exposes the application's typed settings through one shared, synchronized Default instance; its
 * only setting is a read-only connection string read from the configuration file.
 */
namespace ZalroRix.Shared.PayMaker32Interface.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.5.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that Default can be read from several threads
        /// at once.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// This setting is application-scoped, so it has no setter. The configuration file supplies
        /// the value, and the attribute's Jet OLE DB string is used when the file has none.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"C:\\Dokumente und Einstellungen\\" +
            "All Users\\Dokumente\\ZALRORIX\\Common\\Mandant\\Mandant.mdb\"")]
        public string MandantConnectionString
        {
            get
            {
                return ((string)(this["MandantConnectionString"]));
            }
        }
    }
}
