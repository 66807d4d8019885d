/*
 * Authenticates against Strato over WebDAV. Init publishes a credentials request on the storage
 * event bus with InitUsernameAndPassword as the callback. The callback tests the supplied username
 * and password against the Strato URL prefix, then signals success or raises a
 * CloudStorageAuthException. The operator is created on first use and cached.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;
using System.Threading;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Strato
{
    public class StratoStorageAuthenticator : AbstractWebDAVStorageAuthenticator
    {
        public StratoStorageAuthenticator() { }

        /// <summary>
        /// Ignored by JSON serialization; built once and cached in the inherited _operator field.
        /// </summary>
        [JsonIgnore]
        public override IStorageOperator Operator => _operator ?? (_operator = new StratoStorageOperator(this));

        protected internal override void AddAuthorization(HttpRequest request)
        {
            // Basic authorization is built from the stored Username and Password each time a
            // request is prepared.
            request.HttpAuthorization = new HttpAuthorization(Username, Password, HttpAuthorization.HttpAuthorizationType.Basic);
        }

        public override void Init(CancellationToken cancellationToken)
        {
            // Returns immediately; the login attempt runs only when a subscriber calls back with
            // credentials.
            StorageEventBus.Instance.OnUserPasswordInputCredentials(new UserPasswordInputCredentialsArgs(AuthenticatorType.Strato, InitUsernameAndPassword));
        }

        private void InitUsernameAndPassword(string username, string password)
        {
            bool success = TryAuthenticate(Constants.STRATO_URL_PREFIX, username, password, null);
            if (success)
            {
                OnAuthenticationSuccess();
            }
            else
            {
                // Failure is reported through the error path instead of being thrown.
                OnAuthenticationError(new CloudStorageAuthException(Constants.AUTHENTICATION_FAILED));
            }
        }
    }
}
