using System;
using System.Collections.Generic;
using Fenvivia.Common;
using Fenvivia.Common.Storage.Settings;
using Rentevia.Session;
using Xunit;

namespace Rentevia.Tests.Session
{
    // The program-services tests reset the settings (DefaultRenteviaSettings.Reset).
    [Collection(KeyServer.ProgramServices.Name)]
    public class ApplicationSettingsTests
    {
        static ApplicationSettingsTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
        }

        // The calls DefaultRenteviaSettings makes when it creates, saves and loads the program's settings.
        [Fact]
        public void ApplicationSettingsAreLoadedAsTheProgramStoredThem()
        {
            var stored = SettingsStorage.Create<ApplicationSettings>();
            stored.UserEmail = "user@example.org";
            stored.SessionStarts = 3;
            stored.CustomCertificateThumbprints.Add("AB12");
            SettingsStorage.Save(stored);

            var loaded = SettingsStorage.Load<ApplicationSettings>();

            Assert.Equal("user@example.org", loaded.UserEmail);
            Assert.Equal(3, loaded.SessionStarts);
            Assert.Equal(new[] { "AB12" }, loaded.CustomCertificateThumbprints);
        }
    }
}
