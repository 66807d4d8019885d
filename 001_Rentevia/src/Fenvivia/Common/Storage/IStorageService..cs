using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus;

namespace Fenvivia.Common.Storage
{
    public static class StorageService
    {
        /// <summary>
        /// Set at start (ImplementationConfig.Configure); it gives the local storage operators.
        /// </summary>
        public static AbstractStorageService Implementation { get; set; }

        /// <summary>
        /// Where the older providers ask the user for sign-in data; by default the StorageEventBus.
        /// </summary>
        public static IStorageAuthCredentialsDelegate StorageAuthCredentialsDelegate { get; set; } = new StorageEventBusCredentialsDelegate();

        #region Public Methods

        public static IStorageOperator GetLocalStorage()
        {
            return Implementation.GetLocalStorage();
        }

        public static IStorageOperator GetTempStorage()
        {
            return Implementation.GetTempStorage();
        }

        /// <summary>
        /// Returns the main window title of the first process holding the file, which is empty for
        /// a process without a window. Throws when nothing holds it.
        /// </summary>
        public static string FindProcessWhoLocksFile(String path)
        {
            const int success       = 0;
            const int errorMoreData = 234;

            // Each call gets its own Restart Manager session key, so concurrent calls do not share
            // a session.
            var session    = Guid.NewGuid().ToString();
            var processIds = new List<Process>();

            var result = Net4.Storage.RestartManager.RmStartSession(out var handle, 0, session);
            if (result != success)
            {
                throw new Exception("Error launching Restart Manager session");
            }

            try
            {
                // The first RmGetList passes a zero-length buffer only to learn the count.
                // errorMoreData means processes exist and pnProcInfoNeeded holds how many.
                uint   pnProcInfo    = 0;
                uint   lpdwRebootReasons = 0;
                var files          = new[] { path };
                result = Net4.Storage.RestartManager.RmRegisterResources(handle, (UInt32) files.Length, files, 0, null, 0, null);
                if (result != success)
                {
                    throw new Exception("Error registering resources to Restart Manager");
                }

                result = Net4.Storage.RestartManager.RmGetList(handle, out UInt32 pnProcInfoNeeded, ref pnProcInfo, null, ref lpdwRebootReasons);
                // A plain success here means no process holds the file. The list stays empty and
                // ends in the "No process" exception.
                if (result == errorMoreData)
                {
                    var processInfo = new Net4.Storage.RestartManager.RM_PROCESS_INFO[pnProcInfoNeeded];
                    pnProcInfo = pnProcInfoNeeded;

                    result = Net4.Storage.RestartManager.RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, processInfo, ref lpdwRebootReasons);

                    if (result == success)
                    {
                        processIds = new List<Process>((int) pnProcInfo);
                        for (var i = 0; i < pnProcInfo; i++)
                        {
                            try
                            {
                                // A process that exits between the query and this call makes
                                // GetProcessById throw ArgumentException, and it is skipped.
                                processIds.Add(Process.GetProcessById(processInfo[i].Process.dwProcessId));
                            }
                            catch (ArgumentException)
                            {
                                // Ignore this process
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Restart Manager won't give a process list");
                    }
                }
                else if (result != success)
                {
                    throw new Exception("Restart Manager won't give a list of files and processes using them");
                }

                if (!processIds.Any())
                {
                    throw new Exception("No process using this file");
                }

                return processIds.First().MainWindowTitle;
            }
            finally
            {
                // Runs after any throw too, so a failed lookup never leaves the session open.
                Net4.Storage.RestartManager.RmEndSession(handle);
            }            
         }

        #endregion
    }
}
