/*
 * Returns new LocalStorage instances for both local and temporary storage, and uses the Restart
 * Manager to find which process locks a file. The lookup starts a session, registers the single
 * path, and asks for the locking processes with a sizing call followed by a filling call. It
 * returns the main window title of the first process that is still running. Once the session has
 * started, it is ended whether the lookup succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Declaration;

namespace Fenvivia.Common.Storage
{
    internal class StorageServiceImpl : AbstractStorageService
    {
        public override IStorageOperator GetLocalStorage()
        {
            return new LocalStorage();
        }

        public override IStorageOperator GetTempStorage()
        {
            return new LocalStorage();
        }

        public override string FindProcessWhoLocksFile(string path)
        {
            // The Restart Manager is only available from Windows Vista onward.
            if (EnvironmentUtils.BelowVista)
                throw new NotImplementedException();

            uint handle;
            // A new GUID string serves as the session key, so each call gets its own session.
            var key = Guid.NewGuid().ToString();
            var processes = new List<Process>();

            int res = Net4.Storage.RestartManager.RmStartSession(out handle, 0, key);
            // This check throws before the try block, so RmEndSession is only reached with a
            // handle from a session that did start.
            if (res != 0)
                throw new Exception("Could not start restart session.");
            try
            {
                const int ERROR_MORE_DATA = 234;
                uint pnProcInfoNeeded = 0,
                    pnProcInfo = 0;
                uint rebootReasons = Net4.Storage.RestartManager.RmRebootReasonNone;
                res = Net4.Storage.RestartManager.RmRegisterResources(handle, 1,
                    new[] { path }, // Files
                    0, null, // Applications
                    0, null); // Services
                if (res != 0)
                    throw new Exception("Could not register resource.");
                // Sizing call: with no buffer and a capacity of 0, a locked file yields
                // ERROR_MORE_DATA and the needed count; a result of 0 means no process holds the
                // file, which leads to the exception further down.
                res = Net4.Storage.RestartManager.RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, null, ref rebootReasons);
                if (res == ERROR_MORE_DATA)
                {
                    var processInfo = new Net4.Storage.RestartManager.RM_PROCESS_INFO[pnProcInfoNeeded];
                    // On input this is the capacity of processInfo, and on output the number of
                    // entries filled; if more lockers appear between the two calls, the result is
                    // not 0 and the else branch throws.
                    pnProcInfo = pnProcInfoNeeded;
                    res = Net4.Storage.RestartManager.RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, processInfo, ref rebootReasons);
                    if (res == 0)
                    {
                        processes = new List<Process>((int)pnProcInfo);
                        for (int i = 0; i < pnProcInfo; i++)
                        {
                            try
                            {
                                // GetProcessById throws ArgumentException when the process has
                                // already exited, so such entries are skipped.
                                processes.Add(Process.GetProcessById(processInfo[i].Process.dwProcessId));
                            }
                            catch (ArgumentException)
                            {
                                // its ok, process just may be exited
                            }
                        }
                    }
                    else
                        throw new Exception("Could not list processes locking resource.");
                }
                else if (res != 0)
                    throw new Exception("Could not list processes locking resource. Failed to get size of result.");

                if (!processes.Any())
                    throw new Exception("Could not list processes locking resource.");

                // MainWindowTitle is an empty string for a process that has no main window.
                var resultSuchAsCmd = processes.First().MainWindowTitle;

                return resultSuchAsCmd;
            }
            finally
            {
                Net4.Storage.RestartManager.RmEndSession(handle);
            }
        }
    }
}
