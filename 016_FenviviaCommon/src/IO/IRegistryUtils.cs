/*
 * Declares settings paths, drive-icon, navigation-pane and event-log calls, and extends INetwork
 * and IPersistentLogging, so an implementer also provides mapped-drive lookup and logging
 * switching. Both settings paths are annotated as possibly null, and only the current-user one has
 * a setter.
 */
using Microsoft.Win32;
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.IO
{
    public interface IRegistryUtils : INetwork, IPersistentLogging
    {
        [CanBeNull]
        string CurrentUserCustomSettingsPath { get; set; }

        [CanBeNull]
        string AllUsersCustomSettingsPath { get; }

        void SetDefaultDriveIcon(string driveletter, string path);

        void UnsetDefaultDriveIcon(string path);

        void CreateOrUpdateOfficeIntergration(string path);

        void ToggleEventLogLogging(bool enable);

        bool LongPathSupport { get; }

        string ProgramFilesPath { get; }

        void ShowNavigationPaneIcon(string drivePath);

        void HideNavigationPaneIcon();
    }
}
