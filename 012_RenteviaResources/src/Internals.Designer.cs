namespace Rentevia.Resources
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute, System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    public class Internals
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Internals()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    var temp = new System.Resources.ResourceManager("Rentevia.Resources.Internals", typeof(Internals).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }

        public static string AppDataFolder
        {
            get
            {
                return ResourceManager.GetString("AppDataFolder", resourceCulture);
            }
        }

        public static string ApplicationName
        {
            get
            {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }

        public static string AutoStartKeyName
        {
            get
            {
                return ResourceManager.GetString("AutoStartKeyName", resourceCulture);
            }
        }

        public static string AvailableEncryptionAlgorithms
        {
            get
            {
                return ResourceManager.GetString("AvailableEncryptionAlgorithms", resourceCulture);
            }
        }

        public static string AvailableLanguages
        {
            get
            {
                return ResourceManager.GetString("AvailableLanguages", resourceCulture);
            }
        }

        public static string DefaultAdvancedSettingsVisible
        {
            get
            {
                return ResourceManager.GetString("DefaultAdvancedSettingsVisible", resourceCulture);
            }
        }

        public static string DefaultBlockSize
        {
            get
            {
                return ResourceManager.GetString("DefaultBlockSize", resourceCulture);
            }
        }

        public static string DefaultCheckForUpdates
        {
            get
            {
                return ResourceManager.GetString("DefaultCheckForUpdates", resourceCulture);
            }
        }

        public static string DefaultCollectUsageData
        {
            get
            {
                return ResourceManager.GetString("DefaultCollectUsageData", resourceCulture);
            }
        }

        public static string DefaultHideDotFilesAndFolders
        {
            get
            {
                return ResourceManager.GetString("DefaultHideDotFilesAndFolders", resourceCulture);
            }
        }

        public static string DefaultKdfIterations
        {
            get
            {
                return ResourceManager.GetString("DefaultKdfIterations", resourceCulture);
            }
        }

        public static string DefaultLongPathsEnabled
        {
            get
            {
                return ResourceManager.GetString("DefaultLongPathsEnabled", resourceCulture);
            }
        }

        public static string DefaultMountAsFixedEnabled
        {
            get
            {
                return ResourceManager.GetString("DefaultMountAsFixedEnabled", resourceCulture);
            }
        }

        public static string DefaultMountForAllUsersEnabled
        {
            get
            {
                return ResourceManager.GetString("DefaultMountForAllUsersEnabled", resourceCulture);
            }
        }

        public static string DefaultMountInDefaultBlockSizeMountManagerEnabeld
        {
            get
            {
                return ResourceManager.GetString("DefaultMountInDefaultBlockSizeMountManagerEnabeld", resourceCulture);
            }
        }

        public static string DefaultMountInMountManagerEnabeld
        {
            get
            {
                return ResourceManager.GetString("DefaultMountInMountManagerEnabeld", resourceCulture);
            }
        }

        public static string DefaultVolumeLabel
        {
            get
            {
                return ResourceManager.GetString("DefaultVolumeLabel", resourceCulture);
            }
        }

        public static string DEV_API_URI
        {
            get
            {
                return ResourceManager.GetString("DEV_API_URI", resourceCulture);
            }
        }

        public static string DEV_CLIENT_ID
        {
            get
            {
                return ResourceManager.GetString("DEV_CLIENT_ID", resourceCulture);
            }
        }

        public static string DEV_CLIENT_SECRET
        {
            get
            {
                return ResourceManager.GetString("DEV_CLIENT_SECRET", resourceCulture);
            }
        }

        public static string FileKeyFileTypes
        {
            get
            {
                return ResourceManager.GetString("FileKeyFileTypes", resourceCulture);
            }
        }

        public static string Guid
        {
            get
            {
                return ResourceManager.GetString("Guid", resourceCulture);
            }
        }

        public static string PROD_API_URI
        {
            get
            {
                return ResourceManager.GetString("PROD_API_URI", resourceCulture);
            }
        }

        public static string PROD_CLIENT_ID
        {
            get
            {
                return ResourceManager.GetString("PROD_CLIENT_ID", resourceCulture);
            }
        }

        public static string PROD_CLIENT_SECRET
        {
            get
            {
                return ResourceManager.GetString("PROD_CLIENT_SECRET", resourceCulture);
            }
        }

        public static string String
        {
            get
            {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }

        public static string Url_AccountLearnMore
        {
            get
            {
                return ResourceManager.GetString("Url_AccountLearnMore", resourceCulture);
            }
        }

        public static string Url_AdvancedLearnMore
        {
            get
            {
                return ResourceManager.GetString("Url_AdvancedLearnMore", resourceCulture);
            }
        }

        public static string Url_BackupKeys
        {
            get
            {
                return ResourceManager.GetString("Url_BackupKeys", resourceCulture);
            }
        }

        public static string Url_ChangeUserDetails
        {
            get
            {
                return ResourceManager.GetString("Url_ChangeUserDetails", resourceCulture);
            }
        }

        public static string Url_ConvertToOnlineAccount
        {
            get
            {
                return ResourceManager.GetString("Url_ConvertToOnlineAccount", resourceCulture);
            }
        }

        public static string Url_EmailUs
        {
            get
            {
                return ResourceManager.GetString("Url_EmailUs", resourceCulture);
            }
        }

        public static string Url_FacebookLink
        {
            get
            {
                return ResourceManager.GetString("Url_FacebookLink", resourceCulture);
            }
        }

        public static string Url_FeatureRequest
        {
            get
            {
                return ResourceManager.GetString("Url_FeatureRequest", resourceCulture);
            }
        }

        public static string Url_Forums
        {
            get
            {
                return ResourceManager.GetString("Url_Forums", resourceCulture);
            }
        }

        public static string Url_GroupsLearnMore
        {
            get
            {
                return ResourceManager.GetString("Url_GroupsLearnMore", resourceCulture);
            }
        }

        public static string Url_Help
        {
            get
            {
                return ResourceManager.GetString("Url_Help", resourceCulture);
            }
        }

        public static string Url_KnowledgeBase
        {
            get
            {
                return ResourceManager.GetString("Url_KnowledgeBase", resourceCulture);
            }
        }

        public static string Url_LocationLearnMore
        {
            get
            {
                return ResourceManager.GetString("Url_LocationLearnMore", resourceCulture);
            }
        }

        public static string Url_Manual
        {
            get
            {
                return ResourceManager.GetString("Url_Manual", resourceCulture);
            }
        }

        public static string Url_OfflineWarning_LearnMore
        {
            get
            {
                return ResourceManager.GetString("Url_OfflineWarning_LearnMore", resourceCulture);
            }
        }

        public static string Url_PasswordWarning_LearnMore
        {
            get
            {
                return ResourceManager.GetString("Url_PasswordWarning_LearnMore", resourceCulture);
            }
        }

        public static string Url_PathTooLong
        {
            get
            {
                return ResourceManager.GetString("Url_PathTooLong", resourceCulture);
            }
        }

        public static string Url_PlansAndPrices
        {
            get
            {
                return ResourceManager.GetString("Url_PlansAndPrices", resourceCulture);
            }
        }

        public static string Url_PrivacyPolicy
        {
            get
            {
                return ResourceManager.GetString("Url_PrivacyPolicy", resourceCulture);
            }
        }

        public static string Url_PublicQuestion
        {
            get
            {
                return ResourceManager.GetString("Url_PublicQuestion", resourceCulture);
            }
        }

        public static string Url_QuestionAnswers
        {
            get
            {
                return ResourceManager.GetString("Url_QuestionAnswers", resourceCulture);
            }
        }

        public static string Url_ShareLearnMore
        {
            get
            {
                return ResourceManager.GetString("Url_ShareLearnMore", resourceCulture);
            }
        }

        public static string Url_SignUpPurchaseBusiness
        {
            get
            {
                return ResourceManager.GetString("Url_SignUpPurchaseBusiness", resourceCulture);
            }
        }

        public static string Url_SignUpPurchaseBusinessOffline
        {
            get
            {
                return ResourceManager.GetString("Url_SignUpPurchaseBusinessOffline", resourceCulture);
            }
        }

        public static string Url_SignUpPurchasePersonal
        {
            get
            {
                return ResourceManager.GetString("Url_SignUpPurchasePersonal", resourceCulture);
            }
        }

        public static string Url_SignUpPurchasePersonalOffline
        {
            get
            {
                return ResourceManager.GetString("Url_SignUpPurchasePersonalOffline", resourceCulture);
            }
        }

        public static string Url_SkyDriveOfflineFiles
        {
            get
            {
                return ResourceManager.GetString("Url_SkyDriveOfflineFiles", resourceCulture);
            }
        }

        public static string Url_TermsOfUse
        {
            get
            {
                return ResourceManager.GetString("Url_TermsOfUse", resourceCulture);
            }
        }

        public static string Url_TwitterLink
        {
            get
            {
                return ResourceManager.GetString("Url_TwitterLink", resourceCulture);
            }
        }

        public static string Url_UpgradeAccount
        {
            get
            {
                return ResourceManager.GetString("Url_UpgradeAccount", resourceCulture);
            }
        }

        public static string Url_UpgradeToEnableFilenameEncryption
        {
            get
            {
                return ResourceManager.GetString("Url_UpgradeToEnableFilenameEncryption", resourceCulture);
            }
        }

        public static string Url_UpgradeToEnableGroups
        {
            get
            {
                return ResourceManager.GetString("Url_UpgradeToEnableGroups", resourceCulture);
            }
        }

        public static string Url_UpgradeToEnableMoreRootFolders
        {
            get
            {
                return ResourceManager.GetString("Url_UpgradeToEnableMoreRootFolders", resourceCulture);
            }
        }
    }
}
