namespace Rentevia.Assets.Strings {
    using System.Reflection;
    
    
    /// <summary>
    ///    Eine stark typisierte Ressourcenklasse zum Nachschlagen lokalisierter Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Internals {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        public Internals() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Rentevia.Assets.Strings.Internals", typeof(Internals).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Url_AdvancedLearnMore {
            get {
                return ResourceManager.GetString("Url_AdvancedLearnMore", resourceCulture);
            }
        }
        
        public static string Url_AppProtectionLearnMore {
            get {
                return ResourceManager.GetString("Url_AppProtectionLearnMore", resourceCulture);
            }
        }
        
        public static string Url_BackupKeys {
            get {
                return ResourceManager.GetString("Url_BackupKeys", resourceCulture);
            }
        }
        
        public static string Url_Blog {
            get {
                return ResourceManager.GetString("Url_Blog", resourceCulture);
            }
        }
        
        public static string Url_RenteviaApp {
            get {
                return ResourceManager.GetString("Url_RenteviaApp", resourceCulture);
            }
        }
        
        public static string Url_CannotConnect {
            get {
                return ResourceManager.GetString("Url_CannotConnect", resourceCulture);
            }
        }
        
        public static string Url_ConvertToOnlineAccount {
            get {
                return ResourceManager.GetString("Url_ConvertToOnlineAccount", resourceCulture);
            }
        }
        
        public static string Url_EmailUs {
            get {
                return ResourceManager.GetString("Url_EmailUs", resourceCulture);
            }
        }
        
        public static string Url_ExternalImages {
            get {
                return ResourceManager.GetString("Url_ExternalImages", resourceCulture);
            }
        }
        
        public static string Url_FeatureRequest {
            get {
                return ResourceManager.GetString("Url_FeatureRequest", resourceCulture);
            }
        }
        
        public static string Url_FilenameEncryptionLearnMore {
            get {
                return ResourceManager.GetString("Url_FilenameEncryptionLearnMore", resourceCulture);
            }
        }
        
        public static string Url_Forums {
            get {
                return ResourceManager.GetString("Url_Forums", resourceCulture);
            }
        }
        
        public static string Url_GroupsLearnMore {
            get {
                return ResourceManager.GetString("Url_GroupsLearnMore", resourceCulture);
            }
        }
        
        public static string Url_Help_WIN {
            get {
                return ResourceManager.GetString("Url_Help_WIN", resourceCulture);
            }
        }
        
        public static string Url_LocationLearnMore {
            get {
                return ResourceManager.GetString("Url_LocationLearnMore", resourceCulture);
            }
        }
        
        public static string Url_ManageAccount {
            get {
                return ResourceManager.GetString("Url_ManageAccount", resourceCulture);
            }
        }
        
        public static string Url_ManageGroups {
            get {
                return ResourceManager.GetString("Url_ManageGroups", resourceCulture);
            }
        }
        
        public static string Url_Manual_Encryption_Decryption {
            get {
                return ResourceManager.GetString("Url_Manual_Encryption_Decryption", resourceCulture);
            }
        }
        
        public static string Url_OpenSourceLicensesWindows {
            get {
                return ResourceManager.GetString("Url_OpenSourceLicensesWindows", resourceCulture);
            }
        }
        
        public static string Url_PathTooLongLearnMoreWindows {
            get {
                return ResourceManager.GetString("Url_PathTooLongLearnMoreWindows", resourceCulture);
            }
        }
        
        public static string Url_PrivacyPolicy {
            get {
                return ResourceManager.GetString("Url_PrivacyPolicy", resourceCulture);
            }
        }
        
        public static string Url_SetMasterKey {
            get {
                return ResourceManager.GetString("Url_SetMasterKey", resourceCulture);
            }
        }
        
        public static string Url_ShareLearnMore {
            get {
                return ResourceManager.GetString("Url_ShareLearnMore", resourceCulture);
            }
        }
        
        public static string Url_UpgradeAccount {
            get {
                return ResourceManager.GetString("Url_UpgradeAccount", resourceCulture);
            }
        }
        
        public static string Url_UpgradeToEnableFilenameEncryption {
            get {
                return ResourceManager.GetString("Url_UpgradeToEnableFilenameEncryption", resourceCulture);
            }
        }
        
        public static string Url_UpgradeToEnableGroups {
            get {
                return ResourceManager.GetString("Url_UpgradeToEnableGroups", resourceCulture);
            }
        }
        
        public static string Url_UpgradeToEnableMoreRootFolders {
            get {
                return ResourceManager.GetString("Url_UpgradeToEnableMoreRootFolders", resourceCulture);
            }
        }
        
        public static string Url_Website {
            get {
                return ResourceManager.GetString("Url_Website", resourceCulture);
            }
        }
    }
}
