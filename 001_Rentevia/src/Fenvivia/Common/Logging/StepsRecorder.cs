using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Fenvivia.Common.Logging
{
    public class StepsRecorder
    {
        private static readonly StepsRecorder _instance = new StepsRecorder();
        public static StepsRecorder Instance => _instance;

        private string _logFilePath;

        private StepsRecorder()
        {
        }

        /// <summary>
        /// Gets the full path to the steps file.
        /// </summary>
        public string OutputPath => GetStepsPath(_logFilePath);

        public void Start(string logFilePath)
        {
            _logFilePath = logFilePath;

            try
            {
                // Only the launcher process is disposed; the recorder keeps running, writing
                // beside the log file, until Stop.
                using (Process.Start("psr.exe", "/sta /maxsc 0 /stoponfull not_configured /output \"" + OutputPath + "\"")) { /* Wrapping in using so that the disposable process is disposed */ }
            }
            catch (Exception ex)
            {
                Log.AppInfo.Error("An error occurred while starting the steps recorder.", ex);
            }
        }

        public void Stop()
        {
            // Without a prior Start there is no output path and nothing to stop.
            if (_logFilePath == null)
            {
                return;
            }

            try
            {
                using (Process.Start("psr.exe", "/stop")) { /* Wrapping in using so that the disposable process is disposed */ }

                // The file only exists once the recorder finishes saving, so its appearance is
                // taken as the stop; after 10 seconds the timeout is logged.
                if (!SpinWait.SpinUntil(Stopped, TimeSpan.FromSeconds(10)))
                {
                    throw new TimeoutException();
                }
            }
            catch (Exception ex)
            {
                Log.AppInfo.Error("An error occurred while stopping the steps recorder.", ex);
            }
        }

        private bool Stopped()
        {
            // Each check waits half a second, so the 10-second limit allows roughly 20 polls.
            Task.Delay(500).Wait();
            return File.Exists(OutputPath);
        }

        private static string GetStepsPath(string path)
        {
            if (path == null)
            {
                return null;
            }

            var directory = Path.GetDirectoryName(path);
            var filename = Path.GetFileNameWithoutExtension(path);

            // For example, a log at C:\logs\app.log gives C:\logs\app.mht.
            return Path.Combine(directory, filename) + ".mht";
        }
    }
}
