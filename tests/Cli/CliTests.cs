using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.Authentication;
using Rentevia.Core.States.Core;
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF.BCApp;
using Xunit;

namespace Rentevia.Tests.Cli
{
    /// <summary>
    /// Runs Rentevia-CLI.exe under Mono against the pipes of this user, after the tests that start
    /// the program in this process too (alone: a second start beside the running one breaks its pipes).
    /// </summary>
    [Collection(KeyServer.ProgramServices.Name)]
    public class CliTests
    {
        /// <summary>
        /// The desktop program's start (App.OnStartup): the common library's facades, then the
        /// services, which start the app's pipe servers. Once per test process (the core's tests
        /// start the same program).
        /// </summary>
        private static readonly Lazy<bool> AppStarted = new Lazy<bool>(() =>
        {
            lock (typeof(ServicesHolder))
            {
                // The program runs from its .exe, which RegistryUtils names for the autostart entry:
                // running this assembly's empty Main makes it the process's entry assembly.
                if (System.Reflection.Assembly.GetEntryAssembly() == null)
                    AppDomain.CurrentDomain.ExecuteAssembly(typeof(CliTests).Assembly.Location);
                ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
                // The UI thread: its dispatcher is initialized at start and runs after it.
                using (var initialized = new ManualResetEventSlim())
                {
                    new Thread(() => { DispatcherHelper.Initialize(); initialized.Set(); Dispatcher.Run(); }) { IsBackground = true }.Start();
                    initialized.Wait();
                }
                if (!ServicesHolder.Initialized)
                    ServicesHolder.Initialize(KeyServer.ProgramServices.Desktop);
            }

            return true;
        });

        /// <summary>The tests' entry point, run only to become the process's entry assembly.</summary>
        private static void Main()
        {
        }

        private static (int ExitCode, string Output, string Error) RunCli(string arguments, string runtimeDirectory = null, string input = "")
        {
            using (var process = Processes.StartMono("Rentevia-CLI.exe", arguments, startInfo =>
            {
                if (runtimeDirectory != null)
                    startInfo.EnvironmentVariables["XDG_RUNTIME_DIR"] = runtimeDirectory;
            }))
            {
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return (process.ExitCode, output, error.Result);
            }
        }

        [Fact]
        public void RelaysACommandToTheAppAndPrintsItsAnswer()
        {
            Assert.True(AppStarted.Value);
            var id = Convert.ToBase64String(Encoding.UTF8.GetBytes("LAB_Rentevia"));
            var text = Convert.ToBase64String(Encoding.UTF8.GetBytes(SecStrings.ResourceManager.GetString("LAB_Rentevia", EnvironmentUtils.CurrentCulture) ?? string.Empty));

            var (exitCode, output, error) = RunCli($"get_requested_strings {id}");

            Assert.Equal($"{id}::{text}", output.Trim());
            Assert.Equal(string.Empty, error);
            Assert.Equal(0, exitCode);
        }

        private static RenteviaCoreState.CoreState State(Func<RenteviaCoreState, bool> until) =>
            ServicesHolder.Core.State.Where(until).Timeout(TimeSpan.FromSeconds(60)).FirstAsync().Wait().AsEnum;

        /// <summary>
        /// A session of a local account, created as the local-account page creates it.
        /// </summary>
        private static string StartLocalAccountSession()
        {
            Assert.True(AppStarted.Value);
            var keyFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bckey");
            var busy = ServicesHolder.Core.State.FirstAsync(s => s.AsEnum == RenteviaCoreState.CoreState.Busy).ToTask();
            ServicesHolder.AuthenticationService.Report(new RenteviaCreateLocalAuthenticationResult("first-passphrase", keyFile));
            busy.Wait();
            Assert.Equal(RenteviaCoreState.CoreState.Session, State(s => s.AsEnum != RenteviaCoreState.CoreState.Busy));
            return keyFile;
        }

        [Fact]
        public void SignInWithALocalAccountsKeyFileLoadsItsSession()
        {
            // A local account, then signed out.
            var keyFile = StartLocalAccountSession();
            ServicesHolder.Core.Reset().DefaultIfEmpty().Wait();
            State(s => s.AsEnum == RenteviaCoreState.CoreState.RequireCredentials);
            try
            {
                var (exitCode, output, _) = RunCli($"sign-in -l {keyFile} {RenteviaCore.LOCAL_ACCOUNT_EMAIL} first-passphrase");

                Assert.Contains("Successfully signed in.", output);
                Assert.Equal(0, exitCode);
                Assert.Equal(RenteviaCoreState.CoreState.Session, State(s => s.AsEnum == RenteviaCoreState.CoreState.Session));
                Assert.Equal(RenteviaCore.LOCAL_ACCOUNT_EMAIL, ServicesHolder.Core.CurrentUser.Email);
            }
            finally
            {
                ServicesHolder.Core.Reset().DefaultIfEmpty().Wait();
            }
        }

        [Fact]
        public void AccountSetsFilenameEncryptionToTheValueAsked()
        {
            StartLocalAccountSession();
            try
            {
                foreach (var (value, answer) in new[] { ("false", "disabled"), ("true", "enabled") })
                {
                    Assert.Equal(0, RunCli($"account --filename_encryption_settings={value}").ExitCode);
                    Assert.Contains(answer, RunCli("account --get_filename_encryption").Output);
                }

                // Remembering the passphrase turns its protection on; forgetting it, off.
                var protection = DefaultRenteviaSettings.Instance.ProtectionSettings;
                foreach (var remember in new[] { true, false })
                {
                    Assert.Equal(0, RunCli($"account --remember_passphrase={remember} --key=first-passphrase").ExitCode);
                    Assert.Equal(remember, protection.IsPassphraseProtectionEnabled);
                }
            }
            finally
            {
                ServicesHolder.Core.Reset().DefaultIfEmpty().Wait();
            }
        }

        [Fact]
        public void GroupRefusesAGroupTheUserHasNot()
        {
            StartLocalAccountSession();
            try
            {
                var (exitCode, output, _) = RunCli("group --group 0 --rename-group other");

                Assert.Contains("Cannot find group \"0\"!", output);
                Assert.Equal(3, exitCode);
            }
            finally
            {
                ServicesHolder.Core.Reset().DefaultIfEmpty().Wait();
            }
        }

        /// <summary>The e-mail of an account on the key-server stand-in that the program's settings point at.</summary>
        private static string KeyServerAccount()
        {
            Assert.True(AppStarted.Value);
            return KeyServerSetting.Account.Value.Email;
        }

        [Fact]
        public void SignInWithEMailAndPasswordLoadsTheKeyServerAccountsSession()
        {
            var email = KeyServerAccount();
            try
            {
                var (exitCode, output, _) = RunCli($"sign-in {email} {KeyServerSetting.Passphrase}");

                Assert.Contains("Successfully signed in.", output);
                Assert.Equal(0, exitCode);
                Assert.Equal(RenteviaCoreState.CoreState.Session, State(s => s.AsEnum == RenteviaCoreState.CoreState.Session));
                Assert.Equal(email, ServicesHolder.Core.CurrentUser.Email);
            }
            finally
            {
                ServicesHolder.Core.Reset().DefaultIfEmpty().Wait();
            }
        }

        [Fact]
        public void SignInWithAWrongPasswordIsRefusedWithTheServersReason()
        {
            var (exitCode, output, _) = RunCli($"sign-in {KeyServerAccount()} wrong-passphrase");

            Assert.Contains($"Sign-in failed: {new InvalidGrantException().Message}", output);
            Assert.DoesNotContain("Successfully signed in.", output);
            Assert.Equal(1, exitCode);
        }

        /// <summary>
        /// A custom location of a fresh folder, added as the location settings add one, for the
        /// test; removed after it.
        /// </summary>
        private static void WithCustomLocation(Action<string> test)
        {
            Assert.True(AppStarted.Value);
            var manager = DesktopLocationManager.Instance;
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cli-location-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                manager.RefreshLocations(3, new List<string>(), new List<string>(), true);
                manager.AddCustomDesktopLocation(folder, true);
                test(folder);
            }
            finally
            {
                try
                {
                    manager.RemoveDesktopLocation(manager.StoredDesktopLocations.Single(l => l.Path == folder));
                }
                catch (MissingMethodException)
                {
                    // Mono has no WPF dispatcher for the notification that follows the removal.
                }
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LocationListsTheStoredLocations() => WithCustomLocation(folder =>
        {
            var (exitCode, output, _) = RunCli("location -l");

            // A row has the header's four columns: the provider (none for a custom location), the
            // name, the path and whether it is enabled.
            var row = output.Split('\n').Single(line => line.Contains(Path.GetFileName(folder)));
            Assert.Contains($"Unknown|{Path.GetFileName(folder)}|{folder}|enabled", row);
            Assert.Equal(0, exitCode);
        });

        [Fact]
        public void LocationListsNoLocationInAnEmptyFrame()
        {
            Assert.True(AppStarted.Value);
            Assert.Empty(DesktopLocationManager.Instance.StoredDesktopLocations);

            var (exitCode, output, _) = RunCli("location -l");

            Assert.Contains("id|name|path|enabled", output);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void AdvancedChangesTheDriveLetterAndTheAppRunsOn()
        {
            Assert.True(AppStarted.Value);
            var settings = DefaultRenteviaSettings.Instance.VolumeSettings;
            var driveLetter = settings.DriveLetter;
            try
            {
                // A command line from the console client leaves the program running.
                Assert.Equal(0, RunCli("advanced --driveLetter=Q").ExitCode);
                var (exitCode, output, _) = RunCli("advanced --driveLetter");

                Assert.Equal("Q:", output);
                Assert.Equal(0, exitCode);
            }
            finally
            {
                settings.DriveLetter = driveLetter;
            }
        }

        [Fact]
        public void AdvancedListsTheSettingsWithTheDriveLetter()
        {
            Assert.True(AppStarted.Value);

            var (exitCode, output, _) = RunCli("advanced -l");

            Assert.Contains(DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter.ToString(), output);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void InfoListsTheLocationsOfTheProviders() => WithCustomLocation(folder =>
        {
            var (exitCode, output, _) = RunCli("info --get-storage-providers");

            Assert.Contains(Path.GetFileName(folder), output.Trim().Split('|'));
            Assert.Equal(0, exitCode);
        });

        [Fact]
        public void AnUnknownCommandIsASyntaxError()
        {
            Assert.True(AppStarted.Value);

            var (exitCode, output, error) = RunCli("lcoation -l");

            Assert.StartsWith("Unknown command: lcoation", output.Trim());
            Assert.Equal("SYNTAX_ERROR", error.Trim());
            Assert.Equal(5, exitCode);
        }

        [Fact]
        public void AMisspeltOptionOfACommandIsASyntaxError()
        {
            Assert.True(AppStarted.Value);

            var (exitCode, output, error) = RunCli("location --lsit");

            Assert.StartsWith("Extra parameters specified: --lsit", output);
            Assert.Equal("SYNTAX_ERROR", error.Trim());
            Assert.Equal(5, exitCode);
        }

        [Fact]
        public void InteractiveModeShowsTheAppsCommandsAndEndsOnExit()
        {
            Assert.True(AppStarted.Value);

            var (exitCode, output, _) = RunCli(string.Empty, input: "exit\n");

            Assert.Contains("get_requested_strings", output);
            Assert.Contains("Interactive Mode", output);
            Assert.Equal(0, exitCode);
        }

        [Fact]
        public void QuitWithoutARunningAppIsRefused()
        {
            // A pipe directory of its own, where no app listens.
            var runtimeDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Process.Start("mkdir", $"-m 700 {runtimeDirectory}").WaitForExit();

            var (exitCode, _, error) = RunCli("quit", runtimeDirectory);

            Assert.Equal(new[] { "Rentevia is not running!", "OPERATION_FORBIDDEN" }, error.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal(3, exitCode);
        }

        [Fact]
        public void ASecondInstanceIsRefused()
        {
            // Mono keeps named mutexes within a process, so the second instance runs in a domain of
            // this process, beside the mutex that the running instance holds.
            using (var running = new Mutex(true, "Rentevia-CLI"))
            {
                var domain = AppDomain.CreateDomain("Rentevia-CLI", null, new AppDomainSetup { ApplicationBase = Processes.BinPath(string.Empty) });
                try
                {
                    Assert.Equal(3, domain.ExecuteAssembly(Processes.BinPath("Rentevia-CLI.exe"), new[] { "info" }));
                }
                finally
                {
                    AppDomain.Unload(domain);
                    Environment.ExitCode = 0;
                    running.ReleaseMutex();
                }
            }
        }
    }
}
