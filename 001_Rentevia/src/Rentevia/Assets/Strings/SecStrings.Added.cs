namespace Rentevia.Assets.Strings {
    /// <summary>
    ///   Entries that the program reads but no copy of the designer holds. Each key is the property
    ///   name, as in the other designer files; with no text known, the resource has no entry for
    ///   them and they return null.
    /// </summary>
    public partial class SecStrings {
        
        public static string APP_SHORT {
            get {
                return ResourceManager.GetString("APP_SHORT", resourceCulture);
            }
        }
        
        public static string DESC_HideFilesAndFoldersWithUnencryptableNames {
            get {
                return ResourceManager.GetString("DESC_HideFilesAndFoldersWithUnencryptableNames", resourceCulture);
            }
        }
        
        public static string DESC_LabelOfBcDrive {
            get {
                return ResourceManager.GetString("DESC_LabelOfBcDrive", resourceCulture);
            }
        }
        
        public static string DESC_NA {
            get {
                return ResourceManager.GetString("DESC_NA", resourceCulture);
            }
        }
        
        public static string DESC_NetworkDrive {
            get {
                return ResourceManager.GetString("DESC_NetworkDrive", resourceCulture);
            }
        }
        
        public static string DESC_RemovableDrive {
            get {
                return ResourceManager.GetString("DESC_RemovableDrive", resourceCulture);
            }
        }
        
        public static string FOLDER_RecycleBin_SettingsApp {
            get {
                return ResourceManager.GetString("FOLDER_RecycleBin_SettingsApp", resourceCulture);
            }
        }
        
        public static string IO_Authenticate {
            get {
                return ResourceManager.GetString("IO_Authenticate", resourceCulture);
            }
        }
        
        public static string LAB_AutoDetectNetworkDrives {
            get {
                return ResourceManager.GetString("LAB_AutoDetectNetworkDrives", resourceCulture);
            }
        }
        
        public static string LAB_AutoDetectRemovableDrives {
            get {
                return ResourceManager.GetString("LAB_AutoDetectRemovableDrives", resourceCulture);
            }
        }
        
        public static string LAB_ItemsWithInconsistentPerms {
            get {
                return ResourceManager.GetString("LAB_ItemsWithInconsistentPerms", resourceCulture);
            }
        }
        
        public static string LOG_ConflictResolvingStepX {
            get {
                return ResourceManager.GetString("LOG_ConflictResolvingStepX", resourceCulture);
            }
        }
        
        public static string MSG_EnableWithPolicyDisabledText {
            get {
                return ResourceManager.GetString("MSG_EnableWithPolicyDisabledText", resourceCulture);
            }
        }
        
        public static string MSG_EnableWithPolicyDisabledTitle {
            get {
                return ResourceManager.GetString("MSG_EnableWithPolicyDisabledTitle", resourceCulture);
            }
        }
        
        public static string MSG_OperationCancelledOnDemandFileCurrentlyDownloading {
            get {
                return ResourceManager.GetString("MSG_OperationCancelledOnDemandFileCurrentlyDownloading", resourceCulture);
            }
        }
        
        public static string MSG_OperationNotPossibleOnDemandFileCurrentlyDownloading {
            get {
                return ResourceManager.GetString("MSG_OperationNotPossibleOnDemandFileCurrentlyDownloading", resourceCulture);
            }
        }
        
        public static string MSG_OperationNotPossibleOnDemandFileDownloadCancelled {
            get {
                return ResourceManager.GetString("MSG_OperationNotPossibleOnDemandFileDownloadCancelled", resourceCulture);
            }
        }
        
        public static string MSG_OperationNotPossibleOnDemandFileProviderNotRunning {
            get {
                return ResourceManager.GetString("MSG_OperationNotPossibleOnDemandFileProviderNotRunning", resourceCulture);
            }
        }
        
        public static string MSG_OperationNotPossibleOnDemandFolderProviderNotRunning {
            get {
                return ResourceManager.GetString("MSG_OperationNotPossibleOnDemandFolderProviderNotRunning", resourceCulture);
            }
        }
        
        public static string MSG_SelectedLangNotSupportedAvailableLangsX {
            get {
                return ResourceManager.GetString("MSG_SelectedLangNotSupportedAvailableLangsX", resourceCulture);
            }
        }
        
        public static string MSG_TempDisableAntiMalwareClickOkAfterwardsCanEnableAntiMalware {
            get {
                return ResourceManager.GetString("MSG_TempDisableAntiMalwareClickOkAfterwardsCanEnableAntiMalware", resourceCulture);
            }
        }
        
        // The health command's entries have their texts in the resource, from the older health command
        // (CommandLine/Commands/BcUserAvailableCommands/HealthCommand.cs).
        public static string LONG_Verb_Health {
            get {
                return ResourceManager.GetString("LONG_Verb_Health", resourceCulture);
            }
        }
        
        public static string SHORT_Verb_Health {
            get {
                return ResourceManager.GetString("SHORT_Verb_Health", resourceCulture);
            }
        }
        
        public static string LONG_Key_Health_ResolveConflicts {
            get {
                return ResourceManager.GetString("LONG_Key_Health_ResolveConflicts", resourceCulture);
            }
        }
        
        public static string LONG_Key_Health_RepairFileFormat {
            get {
                return ResourceManager.GetString("LONG_Key_Health_RepairFileFormat", resourceCulture);
            }
        }
        
        public static string LONG_Key_Health_ExcludeRoot {
            get {
                return ResourceManager.GetString("LONG_Key_Health_ExcludeRoot", resourceCulture);
            }
        }
        
        public static string LONG_Key_Health_DirectoriesRecursionDepth {
            get {
                return ResourceManager.GetString("LONG_Key_Health_DirectoriesRecursionDepth", resourceCulture);
            }
        }
        
        public static string LONG_Key_Health_FilesRecursionDepth {
            get {
                return ResourceManager.GetString("LONG_Key_Health_FilesRecursionDepth", resourceCulture);
            }
        }
        
        public static string MSG_HealthNoOptionSpecified {
            get {
                return ResourceManager.GetString("MSG_HealthNoOptionSpecified", resourceCulture);
            }
        }
    }
}
