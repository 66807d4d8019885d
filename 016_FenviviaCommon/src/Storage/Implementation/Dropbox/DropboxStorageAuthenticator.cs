using System;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.Implementation.Dropbox
{
    /// <summary>
    /// Plain stand-in: the source holds neither the Dropbox sign-in addresses nor a Dropbox storage
    /// operator, so signing in reports an error and there is no operator.
    /// </summary>
    public class DropboxStorageAuthenticator : AbstractCloudStorageAuthenticator
    {
        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }

        [JsonIgnore]
        public override IStorageOperator Operator => throw new NotSupportedException();

        protected internal override void AddAuthorization(HttpRequest request)
        {
            request.AddHeader("Authorization", "Bearer " + AccessToken);
        }

        protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
        {
            Init(cancellationToken);
        }

        public override void Init(CancellationToken cancellationToken)
        {
            OnAuthenticationError(new CloudStorageAuthException("Could not Authenticate"));
        }
    }
}
