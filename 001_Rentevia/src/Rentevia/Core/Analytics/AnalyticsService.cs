/*
 * Rentevia's analytics client on the shared analytics base, configured with the current
 * application server's URL, secret and client id. Create builds the instance and subscribes it to
 * the settings singleton, passing on a change only when the changed settings implement
 * IAnalyticsSettings. On a user change it reloads when nobody is signed in; when a different user
 * signs in, it offers that user's analytics key and, if accepted, records account type, user id
 * and hardware id.
 */
using System;
using Rentevia.Core.Encryption;
using Rentevia.Core.KeyServer;
using Rentevia.Core.UserManagement;
using Rentevia.UI.WPF;
using Fenvivia.Common;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Logging;

namespace Rentevia.Core.Analytics
{
    public class AnalyticsService : AbstractAnalyticsService
    {
        private readonly IUserManagementService _userManagementService = BCApp.ServicesHolder.UserManagementService;

        private AnalyticsService(string bcVersion, string platform)
            : base(ApplicationServer.Current.AnalyticsUrl, ApplicationServer.Current.AnalyticsSecret, "Rentevia")
        {
            ClientId = ApplicationServer.Current.ClientId;
            Platform = platform;
            AppVersion = bcVersion;
        }

        private void OnSettingsChanged(object sender, SettingsChangedEventArgs e)
        {
            if (e.ChangedSettings as IAnalyticsSettings != null)
            {
                OnAnalyticsSettingsChanged();
            }
        }

        public void UserDidChange(object sender, UserChangedContext _)
        {
            OnUserDidChange();
        }

        protected override void OnUserDidChange()
        {
            var user = _userManagementService.CurrentUser;
            if (user == null)
            {
                Reload();
                return;
            }

            // The same user again leaves state untouched; identity fields change only when
            // TrySetUser accepts the key, so after a rejection UserId keeps its old value and the
            // next change for this user tries again.
            if (user.Id != UserId)
            {
                if (TrySetUser(user.EncryptedKeys.Get(KeyType.ANALYTICS)))
                {
                    AccountType = user.AccountType.DisplayName();
                    UserId = user.Id;
                    DeviceId = DefaultRenteviaSettings.Instance.ApplicationSettings.HardwareId;
                }
            }
        }

        [Obsolete("Only ServicesHolder is allowed to create the Service")]
        public static AnalyticsService Create(string bcVersion, string platform)
        {
            var serv = new AnalyticsService(bcVersion, platform);
            DefaultRenteviaSettings.Instance.Changed += serv.OnSettingsChanged;
            return serv;
        }
    }
}
