using Rentevia.Core.IO;

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// The encryption of files, folders and file names for the signed-in user; it works through the
    /// desktop part's locations, so it stands in a part of its own, created on first use.
    /// </summary>
    public static partial class ServicesHolder
    {
        private static SecEncryptionService secEncryptionService;

        public static SecEncryptionService SecEncryptionService => secEncryptionService ?? (secEncryptionService = new SecEncryptionService(Core));
    }
}
