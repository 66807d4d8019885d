using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;

namespace Rentevia.UI.WPF.Office
{
    /// <summary>
    /// Registers the app with Office as a custom place to open and save documents.
    /// </summary>
    public static class TemplateRegistration
    {
        /// <summary>
        /// Office shows the app with the drive's icon file.
        /// </summary>
        public static void RegisterTemplates()
        {
            RegistryUtils.CreateOrUpdateOfficeIntegration(EnvironmentUtils.GetDriveIconPath());
        }
    }
}
