using System;
using System.Collections.Generic;
using System.Windows;
using Fenvivia.Common;
using Fenvivia.Common.Assertions;
using Fenvivia.Common.Helpers;
using Rentevia.Desktop.Settings.Migration;
using Rentevia.UI.WPF.BCApp;

namespace Rentevia.UI.WPF
{
    /// <summary>
    /// The WPF application of Rentevia.exe: sets the common library's implementations, creates the
    /// app object and every service, then starts the app.
    /// </summary>
    public partial class App : Application
    {
        public static LegacyRenteviaApp LegacyRenteviaApp { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            Assert.Implementation = new AssertionImpl();
            // The storage providers' API keys are not part of the code: their authenticators get none.
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
            // Posts to the UI go to the dispatcher of this, the UI thread.
            DispatcherHelper.Initialize();
            // The stored settings are brought up to date before the services read them.
            SettingsMigrationService.RunMigrations();

#pragma warning disable CS0618 // only App may create it
            LegacyRenteviaApp = new LegacyRenteviaApp();
#pragma warning restore CS0618
            ServicesHolder.Initialize(LegacyRenteviaApp);
            LegacyRenteviaApp.Start();
        }
    }
}
