/*
 * Signs in to MagentaCloud over WebDAV with Basic authorization, with a fixed server address and a
 * user-supplied user name and password. Init posts a two-value credential request on the storage
 * event bus. The callback tries those credentials and reports success or a
 * CloudStorageAuthException. The operator is created on first access and excluded from JSON.
 */
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.MagentaCloud
{
    public class MagentaCloudStorageAuthenticator : AbstractWebDAVStorageAuthenticator
    {
        [JsonIgnore]
        public override IStorageOperator Operator => _operator ?? (_operator = new MagentaCloudStorageOperator(this));

        protected internal override void AddAuthorization(HttpRequest request)
        {
            // Each request gets Basic authorization built from the stored Username and Password.
            request.HttpAuthorization = new HttpAuthorization(Username, Password,
                HttpAuthorization.HttpAuthorizationType.Basic);
        }

        public override void Init(CancellationToken cancellationToken)
        {
            StorageEventBus.Instance.OnUserPasswordInputCredentials(new UserPasswordInputCredentialsArgs(AuthenticatorType.MagentaCloud,
                (username, password) =>
                {
                    // The server is fixed, so no server value is requested from the user.
                    var authenticated = TryAuthenticate("https://magentacloud.de", username, password, null);
                    if (authenticated)
                    {
                        OnAuthenticationSuccess();
                    }
                    else
                    {
                        OnAuthenticationError(new CloudStorageAuthException("Could not Authenticate"));
                    }
                }));
        }
    }
}
