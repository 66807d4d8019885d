using Rentevia.UI.ViewModels;

namespace Rentevia.UI.Common
{
    /// <summary>
    /// What the tray icon's menu and notifications ask the app to do.
    /// </summary>
    public interface ISecNotifyIconDelegate
    {
        void OpenDrive();

        void Navigate(object sender, SecNavigationEventArgs args);

        void Exit();
    }
}
