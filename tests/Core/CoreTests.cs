using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using Fenvivia.Common;
using Fenvivia.Common.Storage.Settings;
using Rentevia.Core;
using Rentevia.Core.Authentication;
using Rentevia.Core.States.Core;
using Rentevia.Core.States.Protection;
using Rentevia.UI.WPF.BCApp;
using Xunit;

namespace Rentevia.Tests.Core
{
    /// <summary>
    /// The core as the desktop program starts it (ServicesHolder): the program holds one core, so
    /// the tests share it and run one after the other.
    /// </summary>
    public class CoreTests : IClassFixture<CoreTests.Program>
    {
        public class Program
        {
            public Program()
            {
                ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
                DefaultRenteviaSettings.Instance.Reset();
                ServicesHolder.Initialize();
                Assert.IsType<RequireCredentialsState>(State(s => s.AsEnum == RenteviaCoreState.CoreState.RequireCredentials));
            }

            public RenteviaCoreState State(Func<RenteviaCoreState, bool> until) =>
                ServicesHolder.Core.State.Where(until).Timeout(TimeSpan.FromSeconds(30)).FirstAsync().Wait();

            /// <summary>Signs in as the sign-in page does and returns the state it ends in.</summary>
            public RenteviaCoreState SignIn(string passphrase, string keyFile)
            {
                var busy = ServicesHolder.Core.State.FirstAsync(s => s.AsEnum == RenteviaCoreState.CoreState.Busy).ToTask();
                ServicesHolder.AuthenticationService.Report(new RenteviaLocalAuthenticationResult(passphrase, keyFile));
                busy.Wait();
                return State(s => s.AsEnum != RenteviaCoreState.CoreState.Busy);
            }
        }

        private readonly Program _program;

        public CoreTests(Program program)
        {
            _program = program;
        }

        [Fact]
        public void AKeyFileThatCannotBeReadIsAskedForAgainWithTheReason()
        {
            var missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bckey");

            var state = Assert.IsType<RequireCredentialsState>(_program.SignIn("any passphrase", missing));

            Assert.IsType<InvalidKeyFileException>(state.Exception);
            var error = Assert.IsType<RenteviaLocalAuthenticationError>(ServicesHolder.AuthenticationService.Error.FirstAsync().Wait());
            Assert.Equal(missing, error.LocalKeyFilePath);
        }

        [Fact]
        public void TheAppLocksAndOpensOnlyWithItsPasscode()
        {
            var settings = DefaultRenteviaSettings.Instance.ProtectionSettings;
            settings.Passcode = "2468";
            settings.IsPasscodeProtectionEnabled = true;
            var protection = ServicesHolder.ProtectionService;
            try
            {
                ServicesHolder.LifecycleService.Report(LifecycleService.Event.Protect);
                Assert.Equal(ProtectionState.Protected, protection.CurrentState);

                protection.Input(ReleaseRequest.InputResult("1357", ProtectionService.Method.Passcode));
                for (var i = 0; i < 100 && settings.FailedAttempts == 0; i++)
                    Thread.Sleep(50);
                Assert.Equal(1, settings.FailedAttempts);
                Assert.Equal(ProtectionState.Protected, protection.CurrentState);

                protection.Input(ReleaseRequest.InputResult("2468", ProtectionService.Method.Passcode));
                Assert.Equal(ProtectionState.Released, protection.State.FirstAsync(s => s == ProtectionState.Released).Timeout(TimeSpan.FromSeconds(10)).Wait());
                Assert.Equal(0, settings.FailedAttempts);
            }
            finally
            {
                settings.IsPasscodeProtectionEnabled = false;
            }
        }

        [Fact]
        public void SettingsAreSavedAndLoadedBack()
        {
            var settings = DefaultRenteviaSettings.Instance;
            settings.UserSettings.FilenameEncryptionEnabled = !settings.UserSettings.FilenameEncryptionEnabled;
            settings.SaveAll();

            var stored = SettingsStorage.Load<Rentevia.Core.UserSettings>();
            Assert.Equal(settings.UserSettings.FilenameEncryptionEnabled, stored.FilenameEncryptionEnabled);
            Assert.Equal(settings.UserSettings.UserEmail, stored.UserEmail);
        }
    }
}
