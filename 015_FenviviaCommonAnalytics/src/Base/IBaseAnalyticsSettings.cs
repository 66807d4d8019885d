/*
 * Settings for analytics: user opt-in, server enablement, items per send, queue cap, and updating
 * from another settings instance.
 */
namespace Fenvivia.Common.Analytics.Base
{
    public interface IBaseAnalyticsSettings
    {
        bool UserEnabled { get; set; }
        int BulkSize { get; set; }
        int MaxItemCount { get; set; }
        bool AnalyticsServerEnabled { get; set; }

        void UpdateServerSettings(IBaseAnalyticsSettings settings);
    }
}
