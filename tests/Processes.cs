using System;
using System.Diagnostics;
using System.IO;

namespace Rentevia.Tests
{
    /// <summary>
    /// Starts the built programs under Mono, as the README's lines do.
    /// </summary>
    internal static class Processes
    {
        public static readonly string RepoRoot = FindRepoRoot();

        public static string BinPath(string file) => Path.Combine(RepoRoot, "bin", "Debug", file);

        public static string StubPath(string folder) => Path.Combine(RepoRoot, "stubs", folder);

        public static Process StartMono(string exe, string arguments, Action<ProcessStartInfo> configure = null)
        {
            var startInfo = new ProcessStartInfo("mono", $"\"{BinPath(exe)}\" {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            configure?.Invoke(startInfo);
            return Process.Start(startInfo);
        }

        private static string FindRepoRoot()
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(directory.FullName, "Rentevia.csproj")))
            {
                directory = directory.Parent;
            }

            return directory.FullName;
        }
    }
}
