using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.Implementation.Egnyte
{
    /// <summary>
    /// Holds the domain and token the Egnyte operator works with. The source holds no Egnyte
    /// sign-in address, so signing in reports an error (plain stand-in for the sign-in).
    /// </summary>
    public class EgnyteStorageAuthenticator : AbstractCloudStorageAuthenticator
    {
        [JsonProperty("domain")]
        public string Domain { get; set; }

        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }

        [JsonIgnore]
        public override IStorageOperator Operator => new EgnyteStorageOperator(this, Domain);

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
