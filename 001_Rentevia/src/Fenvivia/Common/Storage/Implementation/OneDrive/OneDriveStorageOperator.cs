using System;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Implementation.OneDrive.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive
{
    /// <summary>
    /// Operator for a OneDrive account at the given service address. It reports the account;
    /// the file operations are not offered.
    /// </summary>
    public class OneDriveStorageOperator : AbstractCloudStorageOperator
    {
        private readonly string _baseUrl;

        public OneDriveStorageOperator(AbstractOneDriveAuthenticator authenticator, string baseUrl) : base(authenticator)
        {
            _baseUrl = baseUrl;
        }

        public override string RootId { get; set; }

        public override string RootName => "OneDrive";

        public override StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.GET, _baseUrl + "/drives/" + ((AbstractOneDriveAuthenticator) Authenticator).DriveId);
            Authenticator.AddAuthorization(request);

            var drive = JsonConvert.DeserializeObject<Drive>(((StringContent) Execute(request, cancellationToken).Content).ContentString);
            return new StorageAccountInfo
            {
                DisplayName = drive.Owner?.User?.DisplayName ?? String.Empty,
                Id = drive.Id ?? String.Empty,
                Country = String.Empty,
                QuotaTotal = drive.Quota?.Total ?? 0,
                QuotaUsed = drive.Quota?.Used ?? 0
            };
        }
    }
}
