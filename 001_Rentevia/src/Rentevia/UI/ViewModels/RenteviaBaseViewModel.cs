/*
 * Base for app view models. It takes the shared services from BCApp.ServicesHolder, uses
 * App.LegacyRenteviaApp as the navigation controller, and subscribes to its user and settings
 * change events. The handlers are empty virtual hooks for derived classes to override.
 */
using Rentevia.Core.UserManagement;
using Rentevia.FileSystem;
using Rentevia.Assets;
using System.Windows;
using Rentevia.Core;
using Rentevia.UI.WPF;

namespace Rentevia.UI.ViewModels
{
    public abstract class RenteviaBaseViewModel : BaseViewModel
    {
        /// <summary>
        /// C# runs these field initializers before the base constructor is called, so the services
        /// are set before any constructor body runs.
        /// </summary>
        protected readonly RenteviaCore Core = BCApp.ServicesHolder.Core;

        protected readonly IUserManagementService UserManagementService = BCApp.ServicesHolder.UserManagementService;

        protected readonly IRenteviaSettings Settings = DefaultRenteviaSettings.Instance;

        protected readonly LocationService LocationService = BCApp.ServicesHolder.LocationService;

        protected readonly IFileSystemService FileSystemService = BCApp.ServicesHolder.FileSystemService;

        #region Constructor

        protected RenteviaBaseViewModel() : base(App.LegacyRenteviaApp)
        {
            // The handlers are virtual, so a derived class's override receives these events.
            App.LegacyRenteviaApp.CurrentUserChanged += OnCurrentUserChanged;
            App.LegacyRenteviaApp.SettingsChanged += OnSettingsChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read on each access, so it reflects the service's current user rather than one captured
        /// at construction.
        /// </summary>
        public IUser CurrentUser { get { return userManagementService.CurrentUser; } }

        #endregion

        #region Methods

        protected virtual void OnCurrentUserChanged(object sender, UserChangedContext context)
        {
            
        }

        protected virtual void OnSettingsChanged(object sender)
        {

        }

        #endregion

        private readonly IUserManagementService userManagementService = BCApp.ServicesHolder.UserManagementService;
    }
}
