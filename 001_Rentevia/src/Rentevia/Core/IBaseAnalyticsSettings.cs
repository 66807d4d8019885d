/*
 * Three analytics values, the set that IAnalyticsSettings.UpdateServerSettings takes as input.
 */
namespace Rentevia.Core
{
    public interface IBaseAnalyticsSettings
    {
        int BulkSize { get; set; }
        int MaxItemCount { get; set; }
        bool AnalyticsServerEnabled { get; set; }
    }
}
