using System;

namespace Fenvivia.Common.Storage
{
    /// <summary>
    /// Quota values stay 0 when a provider does not fill them. DisplayName and Id stay null.
    /// </summary>
    public class StorageAccountInfo
    {
        public StorageAccountInfo() { }

        /// <summary>
        /// Referral Link with discount for OneDrive accounts. null for every other account.
        /// </summary>
        public string ReferralLink { get; set; }

        public string DisplayName { get; set; }

        public string Id { get; set; }

        public string Country { get; set; }

        public Int64 QuotaTotal { get; set; }

        public Int64 QuotaUsed { get; set; }
    }
}
