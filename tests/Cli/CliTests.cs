using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Rentevia.UI.WPF.BCApp;
using Rentevia.UI.WPF.Messaging;
using Xunit;

namespace Rentevia.Tests.Cli
{
    /// <summary>
    /// Runs Rentevia-CLI.exe under Mono against the pipes of this user.
    /// </summary>
    public class CliTests
    {
        /// <summary>
        /// The app's side of a pipe, named as the desktop program names it. The app pipe writes
        /// an answer and the end-of-command signal to the reply pipe named after --stdout.
        /// </summary>
        private sealed class AppSide : AbstractPipeServer
        {
            public string Request;

            public AppSide(string name) : base(HashHelper.HashString("E71BDB8D-A674-454F-885E-3E15BD0DF23C::" + name), 5)
            {
            }

            protected override IntPtr GetAnswerToRequest(IntPtr requestCStringPtr)
            {
                Request = Marshal.PtrToStringUni(requestCStringPtr);
                var arguments = Request.Split(' ').ToList();
                var stdoutIndex = arguments.IndexOf("--stdout");
                if (stdoutIndex >= 0)
                {
                    var output = new PipeWriter(new PipeClient(arguments[stdoutIndex + 1]));
                    output.WriteLine("No such option.");
                    output.Write(Signals.Create(Signal.EOC, Signals.ExitCode.SYNTAX_ERROR));
                }

                return MessengerDll.pipe_allocCopy(string.Empty);
            }
        }

        private static (int ExitCode, string Output, string Error) RunCli(string arguments, string runtimeDirectory = null)
        {
            using (var process = Processes.StartMono("Rentevia-CLI.exe", arguments, startInfo =>
            {
                if (runtimeDirectory != null)
                    startInfo.EnvironmentVariables["XDG_RUNTIME_DIR"] = runtimeDirectory;
            }))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return (process.ExitCode, output, error.Result);
            }
        }

        [Fact]
        public void RelaysTheCommandLineAndEndsWithTheAppsExitCode()
        {
            var app = new AppSide("App");
            var signal = new AppSide("Signal");
            app.StartListeningAsync();
            signal.StartListeningAsync();

            var (exitCode, output, error) = RunCli("location --lsit \"My Folder\"");

            Assert.StartsWith("location --lsit \"My Folder\" --stdout ", app.Request);
            Assert.Equal("No such option.", output.Trim());
            Assert.Equal("SYNTAX_ERROR", error.Trim());
            Assert.Equal(5, exitCode);
            GC.KeepAlive(signal);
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
