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
    [Collection(KeyServer.ProgramServices.Name)]
    public class CoreTests : IClassFixture<CoreTests.Program>
    {
        public class Program
        {
            public Program()
            {
                ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
                DefaultRenteviaSettings.Instance.Reset();
                ServicesHolder.Initialize(KeyServer.ProgramServices.Desktop);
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

            /// <summary>Creates a local account as the local-account page does, runs the steps in its session and signs out.</summary>
            public void InLocalAccount(string passphrase, Action<string> steps)
            {
                var keyFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bckey");
                var busy = ServicesHolder.Core.State.FirstAsync(s => s.AsEnum == RenteviaCoreState.CoreState.Busy).ToTask();
                ServicesHolder.AuthenticationService.Report(new RenteviaCreateLocalAuthenticationResult(passphrase, keyFile));
                busy.Wait();
                try
                {
                    Assert.Equal(RenteviaCoreState.CoreState.Session, State(s => s.AsEnum != RenteviaCoreState.CoreState.Busy).AsEnum);
                    steps(keyFile);
                }
                finally
                {
                    SignOut();
                }
            }

            public void SignOut()
            {
                ServicesHolder.Core.Reset().DefaultIfEmpty().Wait();
                State(s => s.AsEnum == RenteviaCoreState.CoreState.RequireCredentials);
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
        public void ALocalAccountSignsInWithItsKeyFileOnlyWithItsPassphrase()
        {
            _program.InLocalAccount("first passphrase", keyFile =>
            {
                _program.SignOut();

                var refused = Assert.IsType<RequireCredentialsState>(_program.SignIn("wrong passphrase", keyFile));
                Assert.IsType<WrongPassphraseException>(refused.Exception);

                Assert.Equal(RenteviaCoreState.CoreState.Session, _program.SignIn("first passphrase", keyFile).AsEnum);
                Assert.Equal(RenteviaCore.LOCAL_ACCOUNT_EMAIL, ServicesHolder.Core.CurrentUser.Email);
            });
        }

        [Fact]
        public void ThePassphraseChangesOnlyWithTheOldOneAndTheKeyFileThenOpensWithTheNewOne()
        {
            _program.InLocalAccount("first passphrase", keyFile =>
            {
                Assert.Throws<WrongPassphraseException>(() => ServicesHolder.Core.ChangeUserPassphrase("wrong passphrase", "second passphrase", CancellationToken.None));
                ServicesHolder.Core.ChangeUserPassphrase("first passphrase", "second passphrase", CancellationToken.None);
                _program.SignOut();

                Assert.IsType<WrongPassphraseException>(Assert.IsType<RequireCredentialsState>(_program.SignIn("first passphrase", keyFile)).Exception);
                Assert.Equal(RenteviaCoreState.CoreState.Session, _program.SignIn("second passphrase", keyFile).AsEnum);
            });
        }

        [Fact]
        public void AFileNameIsEncryptedForTheSignedInUserAndDecryptedBack()
        {
            _program.InLocalAccount("first passphrase", _ =>
            {
                var encryption = ServicesHolder.Core.EncryptionService;
                var user = ServicesHolder.Core.CurrentUser;

                var encrypted = encryption.EncodeName("Quarterly report.pdf", user, encryption.CreateHeader(user));

                Assert.True(encryption.IsEncryptedString(encrypted));
                Assert.DoesNotContain("report", encrypted);
                Assert.Equal("Quarterly report.pdf", encryption.DecodeName(encrypted, user));
            });
        }

        [Fact]
        public void AnAccountIsCreatedOnTheKeyServerOnceForItsEMail()
        {
            var account = KeyServerSetting.Account.Value;

            Assert.Equal("anna.berg@example.invalid", account.Email);
            Assert.Throws<AccountAlreadyExistsException>(() => ServicesHolder.Core.CreateAccount("Anna", "Berg", account.Email, "other-passphrase", "DE", false, null, CancellationToken.None, null));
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
        public void AFingerprintAnswerThatIsNoBooleanCountsAsAFailedAttempt()
        {
            var settings = DefaultRenteviaSettings.Instance.ProtectionSettings;
            settings.Passcode = "2468";
            settings.IsPasscodeProtectionEnabled = true;
            var protection = ServicesHolder.ProtectionService;
            try
            {
                ServicesHolder.LifecycleService.Report(LifecycleService.Event.Protect);
                var failed = settings.FailedAttempts;

                protection.Input(ReleaseRequest.InputResult("yes", ProtectionService.Method.Fingerprint));
                for (var i = 0; i < 100 && settings.FailedAttempts == failed; i++)
                    Thread.Sleep(50);
                Assert.Equal(failed + 1, settings.FailedAttempts);

                protection.Input(ReleaseRequest.InputResult("2468", ProtectionService.Method.Passcode));
                Assert.Equal(ProtectionState.Released, protection.State.FirstAsync(s => s == ProtectionState.Released).Timeout(TimeSpan.FromSeconds(10)).Wait());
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
