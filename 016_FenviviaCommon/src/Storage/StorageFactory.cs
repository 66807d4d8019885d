/*
 * Turns an authenticator kind into a newly built authenticator object, which is how callers choose
 * a storage backend from an enum value. The single static method switches on the value and
 * constructs the matching class with no arguments. Nothing is cached, so each call yields a
 * separate instance. Values without a case fall through to a null result, which callers need to
 * check.
 */
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Implementation.Copy;
using Fenvivia.Common.Storage.Implementation.GoogleDrive;
using Fenvivia.Common.Storage.Implementation.Box;
using Fenvivia.Common.Storage.Implementation.Dropbox;
using Fenvivia.Common.Storage.Implementation.Filespots;
using Fenvivia.Common.Storage.Implementation.Egnyte;
using Fenvivia.Common.Storage.Implementation.WebDAV.CloudMe;
using Fenvivia.Common.Storage.Implementation.WebDAV.CloudSafe;
using Fenvivia.Common.Storage.Implementation.WebDAV.Cubby;
using Fenvivia.Common.Storage.Implementation.WebDAV.Gmx;
using Fenvivia.Common.Storage.Implementation.WebDAV.GrauData;
using Fenvivia.Common.Storage.Implementation.WebDAV.Strato;
using Fenvivia.Common.Storage.Implementation.WebDAV.Livedrive;
using Fenvivia.Common.Storage.Implementation.OneDrive;
using Fenvivia.Common.Storage.Implementation.OneDriveBusiness;
using Fenvivia.Common.Storage.Implementation.SugarSync;
using Fenvivia.Common.Storage.Implementation.SkyDrive;
using Fenvivia.Common.Storage.Implementation.WebDAV.TelekomCloud;
using Fenvivia.Common.Storage.Implementation.WebDAV.Advanced;
using Fenvivia.Common.Storage.Implementation.WebDAV.Mailbox;
using Fenvivia.Common.Storage.Implementation.WebDAV.Smartdrive;
using Fenvivia.Common.Storage.Implementation.WebDAV.Storegate;
using Fenvivia.Common.Storage.Implementation.WebDAV.Yandex;

namespace Fenvivia.Common.Storage
{
    /// <summary>
    /// Holds no state and serves only as a container for the static creation method, so creating
    /// instances of it achieves nothing.
    /// </summary>
    public class StorageFactory
    {
        /// <summary>
        /// For example, passing AuthenticatorType.TelekomCloud returns a
        /// TelekomCloudStorageAuthenticator, whose Init asks the credentials delegate for a user
        /// name and password.
        /// </summary>
        public static IStorageAuthenticator CreateStorageAuthenticator(AuthenticatorType storage)
        {
            // Each enum value matches at most one case, because duplicate case labels do not
            // compile, so the order of the cases has no effect.
            switch (storage)
            {
                case AuthenticatorType.Box:
                    // Every case uses a parameterless constructor, so the new object knows nothing
                    // about an account or server when it is created.
                    return new BoxStorageAuthenticator();
                case AuthenticatorType.CloudMe:
                    return new CloudMeStorageAuthenticator();
                case AuthenticatorType.CloudSafe:
                    return new CloudSafeStorageAuthenticator();
                case AuthenticatorType.Cubby:
                    return new CubbyStorageAuthenticator();
                case AuthenticatorType.Dropbox:
                    return new DropboxStorageAuthenticator();
                case AuthenticatorType.Egnyte:
                    return new EgnyteStorageAuthenticator();
                case AuthenticatorType.Filespots:
                    return new FilespotsStorageAuthenticator();
                case AuthenticatorType.GoogleDrive:
                    return new GoogleDriveStorageAuthenticator();
                case AuthenticatorType.Gmx:
                    return new GmxStorageAuthenticator();
                case AuthenticatorType.GrauData:
                    return new GrauDataStorageAuthenticator();
                case AuthenticatorType.Strato:
                    return new StratoStorageAuthenticator();
                case AuthenticatorType.Livedrive:
                    return new LivedriveStorageAuthenticator();
                case AuthenticatorType.OneDriveBusiness:
                    return new OneDriveBusinessStorageAuthenticator();
                case AuthenticatorType.SugarSync:
                    return new SugarSyncStorageAuthenticator();
                case AuthenticatorType.TelekomCloud:
                    return new TelekomCloudStorageAuthenticator();
                case AuthenticatorType.WebDavAdvanced:
                    return new WebDavAdvancedStorageAuthenticator();
                case AuthenticatorType.Smartdrive:
                    return new SmartdriveStorageAuthenticator();
                case AuthenticatorType.Yandex:
                    return new YandexStorageAuthenticator();
                case AuthenticatorType.Mailbox:
                    return new MailboxStorageAuthenticator();
                case AuthenticatorType.Storegate:
                    return new StoregateStorageAuthenticator();
            }

            // Reached for any value without a case above. Returning null rather than throwing
            // means an unsupported kind shows up only when the caller dereferences the result.
            return null;
        }
    }

}
