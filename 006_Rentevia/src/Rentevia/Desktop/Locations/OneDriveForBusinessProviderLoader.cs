/*
 * Collects the local sync folders for the business account. It takes the base class's
 * next-generation paths and may add one legacy folder read from a registry multi-string value.
 * That legacy folder is kept only if it is not one of the personal account's old paths and is the
 * only candidate that exists on disk. GetName calls GetPaths again each time to decide whether the
 * legacy display name applies, so every naming call repeats the path lookup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Rentevia.Core.Annotations;
using Microsoft.Win32;
using Fenvivia.Common.Configuration;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.Desktop.Locations
{
    [UsedImplicitly]
    public class OneDriveForBusinessProviderLoader : AbstractOneDriveProviderLoader
    {
        /// <summary>
        /// The anchors limit matches to whole subkey names such as "Business1" or "Business12".
        /// Plain "Business" and "XBusiness1" do not match.
        /// </summary>
        private readonly Regex accountSubkeyRegex = new Regex("^Business\\d+$");

        public OneDriveForBusinessProviderLoader()
        {
        }

        public override AbstractProviderLoader.Identifier Ids => AbstractProviderLoader.ProviderIds.OneDriveForBusiness;

        private bool IsMultiConfigAccount()
        {
            var list = this.GetPaths();

            // Only more than one path counts as multi-account, so a null list, an empty list or a
            // single path all give false.
            return list != null && list.Count > 1;
        }

        protected override Regex AccountSubkeyRegex => this.accountSubkeyRegex;

        public override AbstractProviderLoader.Priority ActivationPriority => AbstractProviderLoader.Priority.VeryHigh;

        public override AuthenticatorType StorageType => AuthenticatorType.OneDriveBusinessv16Native;

        public override bool SyncStatusEnabled => true;

        public override bool SupportsMultipleLocations => true;

        public override bool ShareSecurePublicLinkSupported => true;

        public override bool MobileLocationLinkSupported => true;

        public override bool IsSyncAppRunning()
        {
            return Process.GetProcessesByName("Groove").Length > 0;
        }

        [CanBeNull]
        public override List<string> GetPaths()
        {
            var paths = this.GetNextGenPaths();

            var oldLocation = this.GetOldLocation();
            // When paths is null, the null-conditional yields null and "null == false" is false,
            // so nothing is added and null is returned. A folder already listed, compared
            // case-insensitively, is not added twice.
            if (oldLocation != null && paths?.Contains(oldLocation, StringComparer.OrdinalIgnoreCase) == false)
            {
                paths.Add(oldLocation);
            }

            return paths;
        }

        [CanBeNull]
        private string GetOldLocation()
        {
            try
            {
                // A missing key or value gives null through the null default. A value that is not
                // a string array makes the cast throw, which the catch below turns into a logged
                // null.
                var keyValueStrings = (string[]) Registry.GetValue(
                    @"HKEY_CURRENT_USER\Software\SyncEngines\Providers\Groove\Business1",
                    "UrlNamespace",
                    null);
                var subPaths = keyValueStrings?.ToList();

                if (subPaths == null)
                {
                    return null;
                }

                var candidatePaths = new OneDriveProviderLoader().GetOldPath();

                if (candidatePaths != null)
                {
                    // Candidates are trimmed only for this comparison; a kept entry is returned
                    // with its original whitespace.
                    subPaths = subPaths.Where(u => !candidatePaths.Contains(u.Trim(), StringComparer.OrdinalIgnoreCase)).ToList();
                }

                // SingleOrDefault throws when two or more candidates exist. The catch then logs
                // the error and returns null, so the result is ambiguous rather than guessed.
                var location = subPaths.Where(Directory.Exists).SingleOrDefault();

                return string.IsNullOrWhiteSpace(location) ? null : location;
            }
            catch (Exception ex)
            {
                Log.Settings.Error($"Failed to read {this.Name} path from windows registry.");
                Log.Settings.Error(ex);

                return null;
            }
        }

        public override string GetName([CanBeNull] string path)
        {
            // The inherited legacy name is used only when the config flag is set and at most one
            // path exists. Otherwise the last path segment becomes the name.
            var forceLegacyName = Config.Instance.OneDriveBusinessForceLegacyName && !this.IsMultiConfigAccount();

            return forceLegacyName ? base.GetName(path) : Path.GetFileName(path);
        }
    }
}
