/*
 * Reads the provider's sync folder from an XML user-configuration file under the local application
 * data profile and returns it as a one-item list. It returns null when the file cannot be read or
 * has no CloudPath setting.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Rentevia.Core.Annotations;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class TelekomCloudProviderLoader : AbstractProviderLoader
    {
        public TelekomCloudProviderLoader()
        {
        }
        public override int ProviderId => ProviderIds.TelekomCloud;

        public override AuthenticatorType StorageType => AuthenticatorType.Presentation;

        public override bool SyncStatusEnabled => true;

        protected override string Name => "Telekom Cloud";

        public override string Scheme => "Q2xvdWQ9IlRla";

        protected override string ConfigIdentifier => "Telekom Cloud";

        public override bool SupportsMultipleLocations => false;
        public override List<string> GetPaths()
        {
            try
            {
                var userConfigPath = Path.Combine(LocalApplicationDataPath, CloudProfilePartName, "Telekom", "Cloud Desktop.configuration.user");

                using (var reader = new XmlTextReader(userConfigPath))
                {
                    // A null resolver stops the reader from fetching external entities or DTDs.
                    // Skipping whitespace keeps the two Read calls below from landing on
                    // whitespace nodes.
                    reader.XmlResolver = null;
                    reader.WhitespaceHandling = WhitespaceHandling.None;
                    while (reader.Read())
                    {
                        var setting = reader.GetAttribute("name");
                        if (setting == null)
                        {
                            continue;
                        }

                        // Matches any element whose name attribute is exactly CloudPath; the
                        // comparison is case-sensitive.
                        if (setting.Equals("CloudPath"))
                        {
                            // The first Read moves into the child element and the second moves to
                            // its text. For example, <setting
                            // name="CloudPath"><value>D:\Cloud</value></setting> yields
                            // "D:\Cloud".
                            reader.Read();
                            if (reader.Read() && reader.MoveToContent() == XmlNodeType.Text)
                            {
                                return new List<string> { (reader.Value) };
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }
    }
}
