namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Which dialog the security settings show. NoDialog means none is open.
    /// </summary>
    public enum SecurityDialog
    {
        NoDialog,
        FilenameEncryptionRestrictedByLicense,
        FilenameEncryptionRestrictedByCompany,
    }
}
