/*
 * Signs in to CloudMe over WebDAV with Digest authorization, asking the user only for a user name
 * and password. Init posts a two-value credential request on the storage event bus. The callback
 * derives the server from the user name, tries to authenticate and signals success or an auth
 * error. The matching operator is created lazily and not serialized.
 */
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.CloudMe
{
    public class CloudMeStorageAuthenticator : AbstractWebDAVStorageAuthenticator
    {
        [JsonIgnore]
        public override IStorageOperator Operator => _operator ?? (_operator = new CloudMeStorageOperator(this));

        protected internal override void AddAuthorization(HttpRequest request)
        {
            request.HttpAuthorization = new HttpAuthorization(Username, Password,
                HttpAuthorization.HttpAuthorizationType.Digest);
        }

        public override void Init(CancellationToken cancellationToken)
        {
            StorageEventBus.Instance.OnUserPasswordInputCredentials(new UserPasswordInputCredentialsArgs(AuthenticatorType.CloudMe,
                (username, password) =>
                {
                    var authenticated = TryAuthenticate("https://" + username, username, password, null);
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
