using Fenvivia.Common.Http;

namespace Fenvivia.Common.Storage.Declaration
{
    public static class StorageAuthenticatorExtensions
    {
        /// <summary>
        /// Lets an operator sign a request through its authenticator, which must derive from
        /// AbstractCloudStorageAuthenticator (the cast throws InvalidCastException otherwise).
        /// </summary>
        internal static void AddAuthorization(this IStorageAuthenticator authenticator, HttpRequest request)
        {
            ((AbstractCloudStorageAuthenticator) authenticator).AddAuthorization(request);
        }
    }
}
