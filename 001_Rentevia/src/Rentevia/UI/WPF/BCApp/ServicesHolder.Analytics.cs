using Rentevia.Core;
using Rentevia.Core.Analytics;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// The usage analytics; LegacyRenteviaApp starts it (StartAnalytics) and stops it on Exit.
    /// </summary>
    public static partial class ServicesHolder
    {
        public static AnalyticsService AnalyticsService { get; private set; }

#pragma warning disable CS0618 // the factory that only ServicesHolder may call
        static partial void InitializeAnalytics()
        {
            // Reads UserManagementService from here, so it comes after the core's services.
            AnalyticsService = AnalyticsService.Create(EnvironmentUtils.GetRenteviaVersion(), Defaults.Platform);
            Core.AnalyticsService = AnalyticsService;
        }
#pragma warning restore CS0618
    }
}
