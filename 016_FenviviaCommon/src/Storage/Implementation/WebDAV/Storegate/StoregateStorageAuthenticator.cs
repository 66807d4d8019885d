/*
 * Authenticates against Storegate over WebDAV. Init publishes a credentials request on the storage
 * event bus and passes InitUsernameAndPassword as the callback. The callback tests the credentials
 * against a per-user test URL and then signals success or raises a CloudStorageAuthException. The
 * operator is created lazily and cached.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;
using System.Threading;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Storegate
{
    public class StoregateStorageAuthenticator : AbstractWebDAVStorageAuthenticator
    {
        public StoregateStorageAuthenticator() { }

        /// <summary>
        /// Excluded from JSON; created on first access and kept in the inherited _operator field.
        /// </summary>
        [JsonIgnore]
        public override IStorageOperator Operator => _operator ?? (_operator = new StoregateStorageOperator(this));

        protected internal override void AddAuthorization(HttpRequest request)
        {
            // Every request gets Basic authorization built from the stored Username and Password.
            request.HttpAuthorization = new HttpAuthorization(Username, Password, HttpAuthorization.HttpAuthorizationType.Basic);
        }

        public override void Init(CancellationToken cancellationToken)
        {
            // Does not block; authentication happens later, when a subscriber supplies credentials
            // through the callback.
            StorageEventBus.Instance.OnUserPasswordInputCredentials(new UserPasswordInputCredentialsArgs(AuthenticatorType.Storegate, InitUsernameAndPassword));
        }

        private void InitUsernameAndPassword(string username, string password)
        {
            // Unlike the fixed prefixes of the other WebDAV providers, the test URL ends with the
            // username, e.g. user1 gives STOREGATE_PREFIX_TEST_URL followed by user1.
            bool success = TryAuthenticate(Constants.STOREGATE_PREFIX_TEST_URL + username, username, password, null);
            if (success)
            {
                OnAuthenticationSuccess();
            }
            else
            {
                OnAuthenticationError(new CloudStorageAuthException(Constants.AUTHENTICATION_FAILED));
            }
        }
    }
}
