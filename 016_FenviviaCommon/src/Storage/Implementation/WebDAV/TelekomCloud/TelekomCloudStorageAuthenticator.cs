/*
 * Signs in to one fixed WebDAV server with a user name and password. Init asks the credentials
 * delegate for them, and the callback tries them against the server, then raises success or error.
 * AddAuthorization attaches the stored Username and Password as HTTP Basic authorization to each
 * request it is given.
 */
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.TelekomCloud
{
    public class TelekomCloudStorageAuthenticator : AbstractWebDAVStorageAuthenticator
    {
        public TelekomCloudStorageAuthenticator()
            : base()
        {
        }

        public AuthenticatorType Type
        {
            get { return AuthenticatorType.TelekomCloud; }
        }

        [JsonIgnore]
        public override IStorageOperator Operator
        {
            // Built on first access and reused afterwards, so every caller shares one operator
            // tied to this authenticator. JsonIgnore keeps it out of serialized state.
            get { return _operator ?? (_operator = new TelekomCloudStorageOperator(this)); }
        }

        protected internal override void AddAuthorization(HttpRequest request)
        {
            request.HttpAuthorization = new HttpAuthorization(Username, Password, HttpAuthorization.HttpAuthorizationType.Basic);
        }

        public override void Init(CancellationToken cancellationToken)
        {
            StorageService.StorageAuthCredentialsDelegate.ShowUserPasswordInput(Type, PasswordEntered);
        }
 
        private void PasswordEntered(string username, string password)
        {
            if (TryAuthenticate("https://webdav.mediencenter.t-online.de/", username, password, null))
            {
                OnAuthenticationSuccess();
            }
            else
            {
                OnAuthenticationError();
            }
        }
    }
}
