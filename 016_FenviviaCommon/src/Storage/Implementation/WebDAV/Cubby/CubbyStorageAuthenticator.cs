using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Cubby
{
    /// <summary>
    /// Connector for Cubby over WebDAV. The server is fixed, so only user name and password are
    /// asked for.
    /// </summary>
    public class CubbyStorageAuthenticator : AbstractWebDAVStorageAuthenticator
    {
        [JsonIgnore]
        public override IStorageOperator Operator => _operator ?? (_operator = new CubbyStorageOperator(this));

        protected internal override void AddAuthorization(HttpRequest request)
        {
            request.HttpAuthorization = new HttpAuthorization(Username, Password,
                HttpAuthorization.HttpAuthorizationType.Basic);
        }

        public override void Init(CancellationToken cancellationToken)
        {
            StorageEventBus.Instance.OnUserPasswordInputCredentials(new UserPasswordInputCredentialsArgs(AuthenticatorType.Cubby,
                (username, password) =>
                {
                    if (TryAuthenticate(Constants.CUBBY_URL_PREFIX, username, password, null))
                    {
                        OnAuthenticationSuccess();
                    }
                    else
                    {
                        OnAuthenticationError(new CloudStorageAuthException(Constants.AUTHENTICATION_FAILED));
                    }
                }));
        }
    }
}
