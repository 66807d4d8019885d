/*
 * Exposes seven per-user string settings through .NET's ApplicationSettingsBase, all reached
 * through the shared Default instance. Each property reads and writes the base indexer under the
 * key that b.ch returns for a fixed number. Values changed here reach the user's configuration
 * file only when Save is called on that instance.
 */
namespace Rentevia.Session.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
		/// <summary>
		/// Created once on first use of the class; the Synchronized wrapper serializes property
		/// access across threads.
		/// </summary>
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// User scope makes this setting writable at run time, whereas application-scoped settings
        /// are read-only.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ApplicationSettings {
            get {
                // The cast holds for values assigned through the string-typed setter below.
                return ((string)(this[b.ch(-104182697)]));
            }
            set {
                // The setter passes the same number as the getter; changing only one of them would
                // read and write two different entries.
                this[b.ch(-104182697)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RootFolder {
            get {
                return ((string)(this[b.ch(-104182707)]));
            }
            set {
                this[b.ch(-104182707)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Volume {
            get {
                return ((string)(this[b.ch(-104182660)]));
            }
            set {
                this[b.ch(-104182660)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string KeyServer {
            get {
                return ((string)(this[b.ch(-104182673)]));
            }
            set {
                this[b.ch(-104182673)] = value;
            }
        }
		
		[global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
		public string RootFolderSettings {
			get {
				// Its number differs from RootFolder's, so the two values are stored as separate
				// entries.
				return ((string)(this[b.ch(-104182753)]));
			}
			set {
				this[b.ch(-104182753)] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
		public string VolumeSettings {
			get {
				return ((string)(this[b.ch(-104182730)]));
			}
			set {
				this[b.ch(-104182730)] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
		public string KeyServerSettings {
			get {
				// Its number differs from KeyServer's, so the two values are stored separately.
				return ((string)(this[b.ch(-104182743)]));
			}
			set {
				this[b.ch(-104182743)] = value;
			}
		}
    }
}
