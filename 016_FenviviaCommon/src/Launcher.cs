/*
 * Static entry point that forwards launch requests to a settable AbstractLauncher; the property
 * must be assigned first, and LaunchAsync hands back the implementation's task without awaiting
 * it.
 */
using System.Threading.Tasks;

namespace Fenvivia.Common
{
    public static class Launcher
    {
        private static AbstractLauncher _implementation;

        public static AbstractLauncher Implementation
        {
            get { return _implementation; }
            set { _implementation = value; }
        }

        public static Task<bool> LaunchAsync(string filePath)
        {
            var task = Implementation.LaunchAsync(filePath);
            return task;
        }

        public static void LaunchWebsite(string uri)
        {
            Implementation.LaunchWebsite(uri);
        }
    }
}
