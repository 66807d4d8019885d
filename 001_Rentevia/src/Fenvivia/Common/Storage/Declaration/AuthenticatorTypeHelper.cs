/*
 * Maps authenticator objects to an AuthenticatorType and maps that type to a localized provider
 * label. GetAuthenticatorType works by runtime type checks, and GetDisplayName by a switch over
 * the enum; both throw on input they do not handle instead of returning a fallback value.
 */
using System;
using Rentevia.Assets.Strings;
using Fenvivia.Common.Assertions;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Implementation.Dropbox;
using Fenvivia.Common.Storage.Implementation.GoogleDrive;
using Fenvivia.Common.Storage.Implementation.Microsoft;

namespace Fenvivia.Common.Storage.Declaration
{
    public static class AuthenticatorTypeHelper
    {
        /// <summary>
        /// The checks run in order and the first match wins; a null authenticator matches no `is`
        /// test and ends at the NotImplementedException.
        /// </summary>
        public static AuthenticatorType GetAuthenticatorType(IStorageAuthenticator authenticator)
        {
            if (authenticator is DropboxStorageAuthenticator)
            {
                return AuthenticatorType.Dropbox;
            }
            if (authenticator is GoogleDriveStorageAuthenticator)
            {
                return AuthenticatorType.GoogleDrive;
            }
            // Graph authenticators carry their type as an instance property, so this branch
            // returns whatever value that object holds.
            if (authenticator is MicrosoftGraphStorageAuthenticator graphAuthenticator)
            {
                return graphAuthenticator.AuthenticatorType;
            }

            throw new NotImplementedException($"Handling for authenticator type '{authenticator}' is missing.");
        }
        public static string GetDisplayName(AuthenticatorType storageType)
        {
            switch (storageType)
            {
                case AuthenticatorType.Dropbox:
                    return SecStrings.LAB_PROVIDER_Dropbox;
                case AuthenticatorType.GoogleDrive:
                    return SecStrings.LAB_PROVIDER_GDrive;
                case AuthenticatorType.Graph:
                    return SecStrings.LAB_PROVIDER_OneDrive;
                // Graph_DE shares the OneDrive label with Graph, so the display name cannot tell
                // the two apart.
                case AuthenticatorType.Graph_DE:
                    return SecStrings.LAB_PROVIDER_OneDrive;
                // Any other value, such as a newly added enum member, throws the exception that
                // Assert.Exception returns.
                default:
                    throw Assert.Exception(new Exception("Error with given storage type: " + storageType), Log.Settings);
            }
        }
    }
}
