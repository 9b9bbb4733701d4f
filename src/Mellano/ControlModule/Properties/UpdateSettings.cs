/*
 * Gives the update check the address of its version file. VersionFileUri is application-scoped, so
 * it is read-only here: its value comes from the config file, and the address in the attribute is
 * used when the file sets none.
 */
namespace Mellano.ControlModule.Properties {
    
    
    /// <summary>
    ///   Where the update check reads the version file; the program's .dll.config can point it
    ///   elsewhere.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class UpdateSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static UpdateSettings defaultInstance = ((UpdateSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new UpdateSettings())));
        
        public static UpdateSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// With application scope there is no setter, and Save never writes this value, so changing
        /// it means editing the config file.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://data.nalog.ru/files/mk/MKVersion.xml")]
        public string VersionFileUri {
            get {
                // Only the config file or the default address can supply this value, so no code in
                // the program can change it at run time.
                return ((string)(this["VersionFileUri"]));
            }
        }
    }
}
