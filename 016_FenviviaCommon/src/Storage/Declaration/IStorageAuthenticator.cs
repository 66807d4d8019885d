/*
 * Authentication contract for a storage. Init takes a cancellation token, and both properties are
 * excluded from JSON serialization.
 */
using System.Threading;
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Declaration
{
    public interface IStorageAuthenticator
    {
        [JsonIgnore]
        IStorageOperator Operator { get; }

        [JsonIgnore]
        IStorageAuthCompletionDelegate AuthCompletionDelegate { get; set; }

        void Init(CancellationToken cancellationToken);
    }
}
