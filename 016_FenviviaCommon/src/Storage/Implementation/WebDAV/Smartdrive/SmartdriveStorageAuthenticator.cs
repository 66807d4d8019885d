/*
 * Authenticates against Smartdrive over WebDAV. Init does not log in itself: it publishes a
 * credentials request on the storage event bus with InitUsernameAndPassword as the callback. When
 * that callback runs, the entered credentials are tested against the Smartdrive root URL prefix,
 * and either success or an authentication error is raised. The operator is created on first use
 * and reused afterwards.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;
using System.Threading;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Smartdrive
{
    public class SmartdriveStorageAuthenticator : AbstractWebDAVStorageAuthenticator
    {
        public SmartdriveStorageAuthenticator() { }

        /// <summary>
        /// JsonIgnore keeps the operator out of serialized authenticator state; it is built once
        /// and cached in the inherited _operator field.
        /// </summary>
        [JsonIgnore]
        public override IStorageOperator Operator => _operator ?? (_operator = new SmartdriveStorageOperator(this));

        protected internal override void AddAuthorization(HttpRequest request)
        {
            request.HttpAuthorization = new HttpAuthorization(Username, Password, HttpAuthorization.HttpAuthorizationType.Basic);
        }

        public override void Init(CancellationToken cancellationToken)
        {
            // Returns at once; authentication continues only when a subscriber calls
            // InitUsernameAndPassword with the user's input.
            StorageEventBus.Instance.OnUserPasswordInputCredentials(new UserPasswordInputCredentialsArgs(AuthenticatorType.Smartdrive, InitUsernameAndPassword));
        }

        private void InitUsernameAndPassword(string username, string password)
        {
            bool success = TryAuthenticate(Constants.SMARTDRIVE_ROOT_URL_PREFIX, username, password, null);
            if (success)
            {
                OnAuthenticationSuccess();
            }
            else
            {
                // A failed attempt is reported through OnAuthenticationError rather than thrown
                // from here.
                OnAuthenticationError(new CloudStorageAuthException(Constants.AUTHENTICATION_FAILED));
            }
        }
    }
}
