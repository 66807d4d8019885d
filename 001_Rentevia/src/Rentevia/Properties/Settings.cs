/*
 * Holds the program's stored configuration as typed properties over the .NET application settings
 * store. Each property reads or writes the base indexer under the key returned by bz.azr for its
 * number, and casts the stored object back to the property's declared type. Callers reach the
 * values through the static Default instance, which is created once and wrapped for synchronized
 * access. One value is application-scoped and read-only; the rest are user-scoped and settable,
 * and a set only changes the in-memory value until the settings are saved.
 */
using System;
using System.Configuration;
using RenteVia;

namespace RenteVia.Properties {
    /// <summary>
    /// The base class finds the settings by reflecting over the attributed properties below, so
    /// each indexer key must match one of them. An unmatched key makes the indexer throw
    /// SettingsPropertyNotFoundException.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// The one shared instance, created when the type is initialized and wrapped by
        /// Synchronized so that threads can use it at the same time.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Public, so other code can build its own instance, but such an object is separate from
        /// Default and is not wrapped for synchronized access.
        /// </summary>
        public Settings() {
        }

        /// <summary>
        /// Application-scoped settings are read-only at run time, which is why this property has no
        /// setter; its declared default is 5.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int version {
            get {
                // The indexer returns object, so the cast throws InvalidCastException if the
                // stored value is not an int; every getter below relies on the same kind of cast.
                return ((int)(this[bz.azr(458373833)]));
            }
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {

        }

        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {

        }

        /// <summary>
        /// All reads and writes meant to be shared go through this instance, so a value set here is
        /// seen by every later reader in the process.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// User-scoped and settable, with the default True used until a user value has been saved.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool checkForUpdates {
            get {
                return ((bool)(this[bz.azr(458361347)]));
            }
            set {
                // Assigning through the indexer changes only the in-memory value; it is written to
                // the user's settings file only when Save is called on this instance.
                this[bz.azr(458361347)] = value;
            }
        }
        
        /// <summary>
        /// User-scoped string with an empty declared default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string serialNumber {
            get {
                return ((string)(this[bz.azr(458361321)]));
            }
            set {
                this[bz.azr(458361321)] = value;
            }
        }

        /// <summary>
        /// User-scoped flag that starts out False.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool advancedMode {
            get {
                return ((bool)(this[bz.azr(458361308)]));
            }
            set {
                this[bz.azr(458361308)] = value;
            }
        }
        
        /// <summary>
        /// User-scoped flag that starts out True until a saved user value replaces it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool updateRequired {
            get {
                return ((bool)(this[bz.azr(458361295)]));
            }
            set {
                this[bz.azr(458361295)] = value;
            }
        }
        
        /// <summary>
        /// User-scoped string with an empty declared default; any structure inside the string is
        /// left to its readers.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string volumes {
            get {
                return ((string)(this[bz.azr(458361268)]));
            }
            set {
                this[bz.azr(458361268)] = value;
            }
        }
        
        /// <summary>
        /// The default text "500, 360" is turned into a Size by its type converter, giving Width
        /// 500 and Height 360.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500, 360")]
        public global::System.Drawing.Size windowSize {
            get {
                return ((global::System.Drawing.Size)(this[bz.azr(458361250)]));
            }
            set {
                this[bz.azr(458361250)] = value;
            }
        }
        
        /// <summary>
        /// User-scoped string with an empty declared default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string root {
            get {
                return ((string)(this[bz.azr(458361235)]));
            }
            set {
                this[bz.azr(458361235)] = value;
            }
        }
        
        /// <summary>
        /// User-scoped string with an empty declared default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string mountPoint {
            get {
                return ((string)(this[bz.azr(458361230)]));
            }
            set {
                this[bz.azr(458361230)] = value;
            }
        }
        
        /// <summary>
        /// Kept as an ordinary user-scoped string, so it is read and saved through the same path as
        /// the other settings.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string passphrase {
            get {
                return ((string)(this[bz.azr(458361215)]));
            }
            set {
                this[bz.azr(458361215)] = value;
            }
        }
        
        /// <summary>
        /// Declares "RenteVia" as its default, so a fresh user profile reads that text before any
        /// value is saved.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("RenteVia")]
        public string label {
            get {
                return ((string)(this[bz.azr(458373213)]));
            }
            set {
                this[bz.azr(458373213)] = value;
            }
        }
        
        /// <summary>
        /// User-scoped flag that starts out True.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool checkKey {
            get {
                return ((bool)(this[bz.azr(458361184)]));
            }
            set {
                this[bz.azr(458361184)] = value;
            }
        }
        
        /// <summary>
        /// Unlike most settings here, this DateTime declares no default value, so its first read
        /// depends on how the settings store handles a missing default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime nagBusinessDate {
            get {
                return ((global::System.DateTime)(this[bz.azr(458361183)]));
            }
            set {
                this[bz.azr(458361183)] = value;
            }
        }
        
        /// <summary>
        /// Integer counter that starts at 0; the cast in the getter requires the stored value to
        /// stay an int.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int nagBusinessCount {
            get {
                return ((int)(this[bz.azr(458361157)]));
            }
            set {
                this[bz.azr(458361157)] = value;
            }
        }
        
        /// <summary>
        /// Another DateTime without a declared default, kept per user once it is set and saved.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime firstRunDate {
            get {
                return ((global::System.DateTime)(this[bz.azr(458361132)]));
            }
            set {
                this[bz.azr(458361132)] = value;
            }
        }
        
        /// <summary>
        /// User-scoped string with an empty declared default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting {
            get {
                return ((string)(this[bz.azr(458361119)]));
            }
            set {
                this[bz.azr(458361119)] = value;
            }
        }
        
        /// <summary>
        /// User-scoped string with an empty declared default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string lang {
            get {
                return ((string)(this[bz.azr(458358900)]));
            }
            set {
                this[bz.azr(458358900)] = value;
            }
        }
        
        /// <summary>
        /// User-scoped flag that starts out False.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool apw {
            get {
                return ((bool)(this[bz.azr(458361101)]));
            }
            set {
                this[bz.azr(458361101)] = value;
            }
        }
        
        /// <summary>
        /// User-scoped flag that starts out True.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool hideDotResources {
            get {
                return ((bool)(this[bz.azr(458361095)]));
            }
            set {
                this[bz.azr(458361095)] = value;
            }
        }
        
        /// <summary>
        /// DateTime without a declared default, stored under its own key and kept apart from
        /// nagBusinessDate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime nagBusinessDateForAdCheck {
            get {
                return ((global::System.DateTime)(this[bz.azr(458361070)]));
            }
            set {
                this[bz.azr(458361070)] = value;
            }
        }
        
        /// <summary>
        /// DateTime without a declared default, stored under a key of its own apart from
        /// nagBusinessDateForAdCheck.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime nagBusinessDateForAdCheckLast {
            get {
                return ((global::System.DateTime)(this[bz.azr(458361038)]));
            }
            set {
                this[bz.azr(458361038)] = value;
            }
        }
        
        /// <summary>
        /// DateTime without a declared default, kept per user once it is set and saved.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime nagFreeDate {
            get {
                return ((global::System.DateTime)(this[bz.azr(458360994)]));
            }
            set {
                this[bz.azr(458360994)] = value;
            }
        }
        
        /// <summary>
        /// Integer counter that starts at 0, stored separately from nagBusinessCount.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int nagFreeCount {
            get {
                // The cast to int fails with InvalidCastException if some other type was stored
                // under this key.
                return ((int)(this[bz.azr(458360980)]));
            }
            set {
                this[bz.azr(458360980)] = value;
            }
        }
    }
}
