using Rentevia.Tests.Core;
using Rentevia.UI.WPF.BCApp;
using Xunit;

namespace Rentevia.Tests.Start
{
    /// <summary>
    /// The desktop program's start as App.OnStartup runs it (the common library's implementations,
    /// then ServicesHolder.Initialize); the app object and its windows are WPF, which Mono lacks.
    /// </summary>
    [Collection(KeyServer.ProgramServices.Name)]
    public class StartTests : IClassFixture<CoreTests.Program>
    {
        [Fact]
        public void TheStartCreatesTheServicesTheJobsRunThrough()
        {
            Assert.True(ServicesHolder.Initialized);
            Assert.All(new object[]
            {
                ServicesHolder.LifecycleService, ServicesHolder.EncryptionService, ServicesHolder.UserManagementService,
                ServicesHolder.ProtectionService, ServicesHolder.AuthenticationService, ServicesHolder.Core,
                ServicesHolder.AnalyticsService, ServicesHolder.CommandLineService, ServicesHolder.SecEncryptionService,
                ServicesHolder.FileSystemService, ServicesHolder.PathConverterService, ServicesHolder.LocationService,
                ServicesHolder.NavigationService, ServicesHolder.CoreDelegate
            }, Assert.NotNull);
            Assert.Same(ServicesHolder.AnalyticsService, ServicesHolder.Core.AnalyticsService);
        }
    }
}
