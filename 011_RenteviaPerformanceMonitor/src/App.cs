/*
 * Runs the Windows logman tool to record a performance counter log while the user works. Main
 * deletes any existing collector, creates one that writes to the desktop, starts it, waits for a
 * key press and then stops it. Each logman call goes through TryExecute, which turns an unaccepted
 * exit code into an exception that Main prints line by line.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Rentevia.PerformanceMonitor
{
    public static class App
    {
        private const uint ERROR_SUCCESS = 0;

        private const uint PLA_E_DCS_NOT_FOUND = 0x80300002;

        private const uint PLA_E_DC_ALREADY_EXISTS = 0x80300109;

        private const string PerformanceLogName = "RenteviaPerformanceLog";

        private static void Main()
        {
            try
            {
                Console.WriteLine("Please stand by while the performance counter is being started.");

                var userProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                
                // Accepting the not-found code lets this delete succeed on a first run, so the
                // create below always starts from a fresh collector.
                TryExecute("logman", "delete Rentevia", new[] { ERROR_SUCCESS, PLA_E_DCS_NOT_FOUND });

                // Samples every matching counter instance once per second (-si 1) into a log under
                // the desktop; an already-exists result is also accepted.
                TryExecute("logman", $"create counter Rentevia -c \"\\Rentevia shell extension(ShellExtCounterSet_*)\\*\" -si 1 -o \"{userProfilePath}\\Desktop\\{PerformanceLogName}\" -rf 30:00", new[] { ERROR_SUCCESS, PLA_E_DC_ALREADY_EXISTS });

                TryExecute("logman", "start Rentevia");

                Console.WriteLine("Performance monitor started. Please execute your operations now. Press any key when finished.");
                Console.ReadKey();

                Console.WriteLine("Please stand by while we stop the performance counter");

                TryExecute("logman", "stop Rentevia");

                Console.WriteLine($"Performance log file \"{PerformanceLogName}.blg\" created on the desktop.");
            }
            catch (Exception exception)
            {
                Console.WriteLine("Failed with message:");

                // TryExecute puts standard error after a '\n', so each part prints on its own
                // line.
                foreach (var line in exception.Message.Split('\n'))
                {
                    Console.WriteLine(line);
                }
            }

            // Reached after both success and failure, keeping the console open until a key is
            // pressed.
            Console.WriteLine("Press any key to exit.");
            Console.ReadKey();
        }

        /// <summary>
        /// A null list means only ERROR_SUCCESS is accepted.
        /// </summary>
        private static void TryExecute(string fileName, string arguments, uint[] expectedErrorCodes = null)
        {
            if (expectedErrorCodes == null)
                expectedErrorCodes = new[] { ERROR_SUCCESS };

            Process process;

            // RedirectStandardError is only allowed with UseShellExecute set to false.
            var startInfo = new ProcessStartInfo(fileName, arguments)
            {
                RedirectStandardError = true,
                UseShellExecute = false
            };

            process = Process.Start(startInfo);

            if (process == null)
                throw new Exception($"Failed to execute \"{fileName} {arguments}\":\nProcess is null.");

            process.WaitForExit();

            // ExitCode is an int, so the cast maps negative codes onto the uint constants, such as
            // PLA_E_DCS_NOT_FOUND, for comparison.
            if (!expectedErrorCodes.Contains((uint)process.ExitCode))
            {
                var standardError = process.StandardError.ReadToEnd();

                throw new Exception($"Failed to execute \"{fileName} {arguments}\" with return code {process.ExitCode}\n{standardError}");
            }
        }
    }
}
