/*
 * Builds the key store that the settings point to and forwards license calls to the file store. A
 * remote store starts from any auth details saved in the settings. It is subscribed so that every
 * later change to those details is written back and saved. The offline path builds a file store,
 * creates it first when asked, then loads it before returning. License text is parsed and verified
 * by the static license parser, and applying a license is allowed only on a file store.
 */
namespace Rentevia.KeyServer
{
    using Rentevia.Core;
    using Rentevia.Core.IKeyServer;
    using Rentevia.Core.ISessions.ISettings;
    using Rentevia.KeyServer.Api;
    using Rentevia.Resources;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// Chooses the key store from the settings: a local file store for one URI value, otherwise a
    /// remote store.
    /// </summary>
    public class KeyServerService : IKeyServerService
    {
        public KeyServerService(IRestClientFactory restClientFactory, IEncryptionService encryptionService)
        {
            this.RestClientFactory = restClientFactory;

            this.EncryptionService = encryptionService;
        }

        public IRestClientFactory RestClientFactory { get; set; }

        public IEncryptionService EncryptionService { get; set; }

        public async Task<AbstractKeyServer> GetKeyServer(IKeyServerSettings keyServerSettings, bool createIfDoesNotExist = false)
        {
            // When the URI differs from this constant a remote store is built; the offline
            // constant leads to the file store.
            if (keyServerSettings.Uri != Constant.KEY_SERVER_OFFLINE_MODE_URI)
            {
                // Stays null when the settings hold no auth data, so the remote store starts
                // without saved credentials.
                AuthDetails authDetails = null;
                if (keyServerSettings.HasAuthData)
                {
                    authDetails = AuthDetails.FromString(keyServerSettings.AuthData);
                }

                var remoteKeyServer = new RemoteKeyServer(this.RestClientFactory, keyServerSettings, Internals.PROD_API_URI, Internals.PROD_CLIENT_ID, Internals.PROD_CLIENT_SECRET, authDetails);
                // Keeps the settings in step with the store's credentials: a null NewDetails
                // clears the flag and data, anything else is stored in string form, and both
                // branches call Save so the change persists.
                remoteKeyServer.AuthDetailsChanged += (sender, args) =>
                {
                    if(args.NewDetails == null)
                    {
                        keyServerSettings.HasAuthData = false;
                        keyServerSettings.AuthData = null;
                        keyServerSettings.Save();
                    }
                    else
                    {
                        keyServerSettings.HasAuthData = true;
                        keyServerSettings.AuthData = args.NewDetails.AsString();
                        keyServerSettings.Save();
                    }
                };

                return remoteKeyServer;
            }

            //Offline Mode!
            var keyServer = new FileKeyServer(keyServerSettings, EncryptionService);

            // Create is awaited before Load so that a newly created store is the one loaded;
            // without the flag, Load runs on whatever store already exists.
            if (createIfDoesNotExist)
            {
                await keyServer.Create(this.EncryptionService);
            }

            keyServer.Load();
            return keyServer;
        }

        /// <summary>
        /// Delegates to the static parser, which throws when the envelope type, the version or the
        /// signature fails.
        /// </summary>
        public IFileKeyServerLicense ParseAndVerifyLicense(string license)
        {
            return FileKeyServerLicense.ParseAndVerifyLicense(license);
        }

        public void SetFileKeyServerLicense(string license, AbstractKeyServer fileKeyServer, out List<IKeyServerPolicy> policies, out string accountType)
        {
            // Any store other than a file store throws here, before SetLicense can fill the out
            // parameters.
            if (fileKeyServer is FileKeyServer == false)
            {
                throw new Exception("Unsupported Key Server Store");
            }

            (fileKeyServer as FileKeyServer).SetLicense(license, out policies, out accountType);
        }
    }
}
