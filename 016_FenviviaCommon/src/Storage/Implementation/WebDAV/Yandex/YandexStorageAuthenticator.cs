/*
 * Authenticates against Yandex over WebDAV. Init publishes a credentials request on the storage
 * event bus with InitUsernameAndPassword as the callback. The callback tests the credentials
 * against the Yandex URL prefix, then either signals success or raises a
 * CloudStorageAuthException. The operator is created lazily and reused.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;
using System.Threading;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Yandex
{
    public class YandexStorageAuthenticator : AbstractWebDAVStorageAuthenticator
    {
        public YandexStorageAuthenticator() { }

        /// <summary>
        /// Kept out of JSON; created on first access and cached in the inherited _operator field.
        /// </summary>
        [JsonIgnore]
        public override IStorageOperator Operator => _operator ?? (_operator = new YandexStorageOperator(this));

        protected internal override void AddAuthorization(HttpRequest request)
        {
            // Each outgoing request receives Basic authorization from the stored Username and
            // Password.
            request.HttpAuthorization = new HttpAuthorization(Username, Password, HttpAuthorization.HttpAuthorizationType.Basic);
        }

        public override void Init(CancellationToken cancellationToken)
        {
            // Does not wait for input; authentication proceeds only when a subscriber invokes the
            // callback.
            StorageEventBus.Instance.OnUserPasswordInputCredentials(new UserPasswordInputCredentialsArgs(AuthenticatorType.Yandex, InitUsernameAndPassword));
        }

        private void InitUsernameAndPassword(string username, string password)
        {
            bool success = TryAuthenticate(Constants.YANDEX_URL_PREFIX, username, password, null);
            if (success)
            {
                OnAuthenticationSuccess();
            }
            else
            {
                // A failed test login is delivered through OnAuthenticationError rather than
                // thrown.
                OnAuthenticationError(new CloudStorageAuthException(Constants.AUTHENTICATION_FAILED));
            }
        }
    }
}
