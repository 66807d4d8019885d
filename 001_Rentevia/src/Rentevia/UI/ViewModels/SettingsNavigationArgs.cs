/*
 * Carries a request to open the settings view, naming which sub-page to show and at most one extra
 * piece of data for it. The constructor is private, so each instance comes from one of the static
 * factories. Each factory sets SubPage and at most one other property, and the rest keep their
 * defaults of null or false.
 */
using Rentevia.Desktop.Locations;

namespace Rentevia.UI.ViewModels
{
    public class SettingsNavigationArgs : SecNavigationEventArgs
    {
        /// <summary>
        /// Group, Security and Account take 1 to 3 after DesktopLocation's 0, and Advanced is set
        /// to 5, so no member has the value 4.
        /// </summary>
        public enum SubPages
        {
            DesktopLocation = 0,
            Group,
            Security,
            Account,
            Advanced = 5,
        }

        public SubPages SubPage { get; private set; }

        public LocationChangedEventArgs RemountRequiredEventArgs { get; private set; }

        public string CustomLocationPath { get; private set; }

        public bool ShowDriveletterInUseDialog { get; private set; }

        /// <summary>
        /// Unlike the other properties, this setter is internal, so code in the same assembly can
        /// change it after a factory has built the instance.
        /// </summary>
        public IDesktopLocation LocationToDisable { get; internal set; }

        private SettingsNavigationArgs() : base("Settings") { }

        public static SettingsNavigationArgs ShowRemountRequired(LocationChangedEventArgs remountRequiredEventArgs)
        {
            return new SettingsNavigationArgs
            {
                SubPage = SubPages.DesktopLocation,
                RemountRequiredEventArgs = remountRequiredEventArgs
            };
        }

        public static SettingsNavigationArgs ShowDriveletterInUse()
        {
            return new SettingsNavigationArgs
            {
                SubPage = SubPages.Advanced,
                ShowDriveletterInUseDialog = true
            };
        }

        public static SettingsNavigationArgs AddCustomLocation(string customLocationPath)
        {
            return new SettingsNavigationArgs
            {
                SubPage = SubPages.DesktopLocation,
                CustomLocationPath = customLocationPath
            };
        }

        /// <summary>
        /// This factory and the two below return the base type, so callers must cast the result to
        /// read SubPage.
        /// </summary>
        public static SecNavigationEventArgs ShowAdvancedSettings()
        {
            return new SettingsNavigationArgs
            {
                SubPage = SubPages.Advanced
            };
        }

        public static SecNavigationEventArgs ShowDesktopLocations()
        {
            return new SettingsNavigationArgs
            {
                SubPage = SubPages.DesktopLocation
            };
        }

        public static SecNavigationEventArgs DisableLocation(IDesktopLocation location)
        {
            return new SettingsNavigationArgs
            {
                SubPage = SubPages.DesktopLocation,
                LocationToDisable = location
            };
        }
    }
}
