/*
 * Moves certificate thumbprints from older stored key-server settings into the application
 * settings' custom certificate thumbprints. IsRequired and Run share one check: both stored
 * entries must exist and the decrypted key-server settings must contain the text
 * AuthenticationCertificateThumbprints. Run repeats that check before changing anything, so
 * calling it when no migration is needed does nothing beyond logging.
 */
using System;
using System.Linq;
using Rentevia.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Desktop.Settings.Migration
{
    public class SettingsMigrationForWebAuth : ISettingsMigration
    {
        public SettingsMigrationForWebAuth()
        {
        }
        #region Public Methods

        public bool IsRequired()
        {
            try
            {
                return CanMigrateToWebAuthenticationCertificates();
            }
            catch (Exception)
            {
                // Any failure while loading or decrypting the stored settings means the migration
                // is reported as not required.
                return false;
            }
        }

        public void Run()
        {
            try
            {
                Log.Settings.Info(string.Format("{0} Migrating certificate settings to new configuration", nameof(Run)));

                if (!CanMigrateToWebAuthenticationCertificates())
                {
                    return;
                }

                var encryptedBlob = SettingsStorage.Load(Constants.KeyServerSettingsIdentifier, false);
                var decryptedData = ProtectedData.Unprotect(encryptedBlob, true);

                Log.Settings.Info("Settings before migration loaded");

                var jsonData = JObject.Parse(decryptedData);
                // Each array entry contributes its ThumbPrint field, so [{"ThumbPrint":"AB12"}]
                // adds "AB12". An entry without that field throws, and the catch below logs it.
                var tokens = jsonData["AuthenticationCertificateThumbprints"].ToList();
                foreach (var token in tokens)
                {
                    DefaultRenteviaSettings.Instance.ApplicationSettings.CustomCertificateThumbprints.Add(token["ThumbPrint"].ToString());
                }
                var keyServerSettings = DefaultRenteviaSettings.Instance.KeyServerSettings;
                // The old entry is removed only after every thumbprint has been copied, so a parse
                // failure leaves it stored and the check still passes next time. After removal it
                // is replaced by the in-memory KeyServerSettings.
                SettingsStorage.Remove(Constants.KeyServerSettingsIdentifier);
                SettingsStorage.Save(keyServerSettings);
            }
            catch (Exception exception)
            {
                Log.Settings.Error(exception);
            }
        }

        #endregion

        #region Non Public Methods

        private bool CanMigrateToWebAuthenticationCertificates()
        {
            var hasOldSettingsSaved = SettingsStorage.Stored("ApplicationSettings") && SettingsStorage.Stored("KeyServerSettings");

            if (hasOldSettingsSaved)
            {
                var decryptedSettings = ProtectedData.Unprotect(SettingsStorage.Load(Constants.KeyServerSettingsIdentifier, false), true);
                // Contains is a plain substring test on the decrypted text, not a JSON lookup.
                if (decryptedSettings != null && decryptedSettings.Contains("AuthenticationCertificateThumbprints"))
                {
                    return true;
                }
            }
            return false;
        }

        public int ExecutionIndex => 1;
        #endregion
    }
}
