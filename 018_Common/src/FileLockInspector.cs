using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Fenvivia.Common.Storage.Declaration;

internal sealed class FileLockInspector : AbstractStorageService
{
    public FileLockInspector()
    {
    }

    /// <summary>
    /// Uses a Restart Manager session keyed by a fresh GUID, so concurrent calls never share a
    /// session.
    /// </summary>
    public override string FindProcessWhoLocksFile(string path)
    {
        uint handle;
        int res;
        var key = Guid.NewGuid().ToString();
        var processes = new List<Process>();

        // A nonzero result means no session was opened, so it throws before the try block and
        // RmEndSession is never reached with an unset handle.
        res = RestartManager.RmStartSession(out handle, 0, key);
        if (res != 0)
        {
            throw new Exception("Could not begin restart session. Unable to determine file locker.");
        }

        try
        {
            uint pnProcInfoNeeded = 0;
            uint pnProcInfo = 0;
            uint dwReason = 0;
            var resources = new[] { path };

            res = RestartManager.RmRegisterResources(handle, (uint)resources.Length, resources, 0, null, 0, null);

            if (res != 0)
            {
                throw new Exception("Could not register resource.");
            }

            //Note: there's a race condition here -- the first call to RmGetList() returns
            //      the total number of process. However, when we call RmGetList() again to get
            //      the actual processes this number may have increased.
            res = RestartManager.RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, null, ref dwReason);

            // 234 is the "more data" result: the first call with a zero-length array only reports
            // how many entries are needed.
            if (res == 234)
            {
                //Now pnProcInfoNeeded contains the number of processes that we have to get information for
                var processInfo = new RestartManager.RmProcessInfo[pnProcInfoNeeded];
                // The array size is passed in as the capacity; the second call sets pnProcInfo to
                // the count actually filled, which the loop then uses.
                pnProcInfo = pnProcInfoNeeded;
                // Get the list
                res = RestartManager.RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, processInfo, ref dwReason);
                if (res == 0)
                {
                    // Enumerate all of the results and add them to the list to be returned
                    processes = new List<Process>((int)pnProcInfo);

                    for (var i = 0; i < pnProcInfo; i++)
                    {
                        // A process can exit between listing and lookup; GetProcessById then
                        // throws ArgumentException and that entry is skipped.
                        try
                        {
                            processes.Add(Process.GetProcessById(processInfo[i].Process.ProcessId));
                        }
                        // catch the error -- in case the process is no longer running
                        catch (ArgumentException)
                        {
                        }
                    }
                }
                else
                {
                    throw new Exception("Could not list processes locking resource.");
                }
            }
            else if (res != 0)
            {
                throw new Exception("Could not list processes locking resource. Failed to get size of result.");
            }

            // No locker found, including the case where every listed process had already exited,
            // is reported as an exception rather than an empty result.
            if (!CollectionChecks.AnySafe(processes))
            {
                throw new Exception("Could not list processes locking resource.");
            }

            // Only the first process is reported, and it is reported by its main window title,
            // which can be empty for processes without a window.
            return processes.First().MainWindowTitle;
        }
        finally
        {
            // Ends the session on every path after a successful start, including the exceptions
            // thrown above.
            RestartManager.RmEndSession(handle);
        }
    }
}
