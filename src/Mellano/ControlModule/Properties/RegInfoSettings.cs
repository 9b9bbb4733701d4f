/*
 * Keeps the licence data between starts through ApplicationSettingsBase: Default is the one shared
 * synchronized instance, and LicInfo, Key and PC_Id are user-scoped strings, each read and written
 * through the base class's indexer under its own property name.
 */
namespace Mellano.ControlModule.Properties {
    
    
    /// <summary>
    ///   The licence key and the machine id it was given for, kept between starts in the user's
    ///   settings.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class RegInfoSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Built once, when the class is first used; every caller of Default gets this same
        /// instance, so a value set in one place is seen everywhere before it is saved.
        /// </summary>
        private static RegInfoSettings defaultInstance = ((RegInfoSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new RegInfoSettings())));
        
        public static RegInfoSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// User scope: a value that is set goes to the user's own settings store when Save is
        /// called, and it is not written to the application's config file.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicInfo {
            get {
                return ((string)(this["LicInfo"]));
            }
            set {
                this["LicInfo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Key {
            get {
                // The string given to the indexer must equal the property name; if one is renamed
                // without the other, the get throws SettingsPropertyNotFoundException.
                return ((string)(this["Key"]));
            }
            set {
                this["Key"] = value;
            }
        }
        
        /// <summary>
        /// Kept apart from Key, so a stored key can be checked against the machine id it was saved
        /// with.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PC_Id {
            get {
                return ((string)(this["PC_Id"]));
            }
            set {
                this["PC_Id"] = value;
            }
        }
    }
}
