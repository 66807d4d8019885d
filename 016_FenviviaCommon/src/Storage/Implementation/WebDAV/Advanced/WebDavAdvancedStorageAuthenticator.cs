/*
 * Signs in to a WebDAV server whose address, user name and password all come from user input, and
 * attaches credentials to requests with the authorization type Undefined. Init posts a three-value
 * credential request on the shared storage event bus. Its callback tries to authenticate, then
 * reports success or a CloudStorageAuthException through the base class.
 */
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Advanced
{
    public class WebDavAdvancedStorageAuthenticator : AbstractWebDAVStorageAuthenticator
    {
        /// <summary>
        /// The operator is built on first read and kept in _operator, so later reads return the
        /// same instance. JsonIgnore keeps it out of the serialized authenticator.
        /// </summary>
        [JsonIgnore]
        public override IStorageOperator Operator => _operator ?? (_operator = new WebDavAdvancedStorageOperator(this));

        protected internal override void AddAuthorization(HttpRequest request)
        {
            request.HttpAuthorization = new HttpAuthorization(Username, Password,
                HttpAuthorization.HttpAuthorizationType.Undefined);
        }

        public override void Init(CancellationToken cancellationToken)
        {
            StorageEventBus.Instance.OnServerUserPasswordInputCredentials(new ServerUserPasswordInputCredentialsArgs(
                AuthenticatorType.WebDavAdvanced,
                (username, password, server) =>
                {
                    // The callback's three values reach TryAuthenticate in the order the callback
                    // receives them, and the last argument is null.
                    var authenticated = TryAuthenticate(username, password, server, null);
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
