using System.Diagnostics;
using System.IO;
using Xunit;

namespace Rentevia.Tests.PerformanceMonitor
{
    public class PerformanceMonitorTests
    {
        private static (string Output, string Home) Run(string home)
        {
            using (var process = Processes.StartMono("RenteviaPerformanceMonitor.exe", string.Empty, startInfo =>
            {
                startInfo.EnvironmentVariables["HOME"] = home;
                startInfo.EnvironmentVariables["PATH"] = Processes.StubPath("logman") + Path.PathSeparator + startInfo.EnvironmentVariables["PATH"];
            }))
            {
                // One key ends the recording, the other closes the program.
                process.StandardInput.Write("xy");
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (output, home);
            }
        }

        private static string NewHome()
        {
            var home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(home);
            return home;
        }

        [Fact]
        public void RecordsTheCountersIntoALogFileOnTheDesktop()
        {
            var (output, home) = Run(NewHome());

            Assert.Contains("Performance monitor started.", output);
            Assert.Contains("Performance log file \"RenteviaPerformanceLog.blg\" created on the desktop.", output);
            var log = File.ReadAllText(Path.Combine(home, "Desktop", "RenteviaPerformanceLog.blg"));
            Assert.Contains(@"Counter: \Rentevia shell extension(ShellExtCounterSet_*)\*", log);
            Assert.Contains("Sample interval: 1 s", log);
        }

        [Fact]
        public void ARunningCollectorThatCannotBeDeletedEndsInTheFailureMessage()
        {
            var home = NewHome();
            foreach (var arguments in new[] { @"create counter Rentevia -c x -si 1 -o " + Path.Combine(home, "other"), "start Rentevia" })
            {
                var startInfo = new ProcessStartInfo(Path.Combine(Processes.StubPath("logman"), "logman"), arguments) { UseShellExecute = false };
                startInfo.EnvironmentVariables["HOME"] = home;
                using (var logman = Process.Start(startInfo))
                {
                    logman.WaitForExit();
                    Assert.Equal(0, logman.ExitCode);
                }
            }

            var (output, _) = Run(home);

            Assert.Contains("Failed with message:", output);
            Assert.Contains("Failed to execute \"logman delete Rentevia\" with return code 170", output);
            Assert.DoesNotContain("Performance monitor started.", output);
        }
    }
}
