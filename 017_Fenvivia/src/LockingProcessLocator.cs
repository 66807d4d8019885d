/*
 * Finds a process that holds a file open by asking the Windows Restart Manager. It starts a
 * session, registers the single file, lists the locking processes in two calls, and reports the
 * first one that is still running by its main window title. Once the session is opened, the
 * finally block ends it on every path, including the throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Declaration;

internal sealed class LockingProcessLocator : AbstractStorageService
{
    public LockingProcessLocator()
    {
    }

    public override String FindProcessWhoLocksFile(String file)
    {
        if (EnvironmentUtils.BelowVista)
        {
            throw new NotSupportedException(); // required API not present!
        }

        uint dwSessionHandle;

        const int ERROR_MORE_DATA = 234;
        const int ERROR_SUCCESS = 0;

        // Each call uses a fresh GUID string as its Restart Manager session key.
        String sessionKey = Guid.NewGuid().ToString();
        List<Process> processes = new List<Process>();

        int res = RestartManager.RmStartSession(out dwSessionHandle, 0, sessionKey);
        if (res != ERROR_SUCCESS)
        {
            throw new Exception("Unable to start RM session!");
        }

        try
        {

            uint pnProcInfo = 0;
            uint pnProcInfoNeeded = 0;
            uint lpdwRebootReasons = 0;
            string[] resources = { file };

            res = RestartManager.RmRegisterResources(dwSessionHandle, (uint)resources.Length, resources, 0, null, 0, null);

            if (res != ERROR_SUCCESS)
            {
                throw new Exception("Unable to register RM resources!");
            }

            // The first call passes a null array with pnProcInfo at 0 to learn the count. With two
            // locking processes it returns ERROR_MORE_DATA and sets pnProcInfoNeeded to 2, which
            // sizes the array for the second call. ERROR_SUCCESS here means no process holds the
            // file, and the list stays empty.
            res = RestartManager.RmGetList(dwSessionHandle, out pnProcInfoNeeded, ref pnProcInfo, null, ref lpdwRebootReasons);

            if (res == ERROR_MORE_DATA)
            {
                // Create an array to store the process results
                RestartManager.ProcessInfo[] processInfo = new RestartManager.ProcessInfo[pnProcInfoNeeded];

                // Get the list
                pnProcInfo = pnProcInfoNeeded;
                res = RestartManager.RmGetList(dwSessionHandle, out pnProcInfoNeeded, ref pnProcInfo, processInfo, ref lpdwRebootReasons);

                if (res == ERROR_SUCCESS)
                {
                    // The list is replaced, and pnProcInfo now holds how many entries the second
                    // call actually filled.
                    processes = new List<Process>((int)pnProcInfo);

                    // Enumerate all of the results and add them to the 
                    // list to be returned
                    for (int i = 0; i < pnProcInfo; i++)
                    {
                        try
                        {
                            processes.Add(Process.GetProcessById(processInfo[i].Process.dwProcessId));
                        }
                        // catch the error -- in case the process is no longer running
                        catch (ArgumentException) { }
                    }
                }
                else
                {
                    throw new Exception("Could not list processes locking resource.");
                }
            }
            else if (res != ERROR_SUCCESS)
            {
                throw new Exception("Could not list processes locking resource. Failed to get size of result.");
            }
            // This is reached with an empty list when no process locks the file or when every
            // listed process has already exited, and both cases throw.
            if (!ListValidation.NotEmpty(processes))
            {
                throw new Exception("Could not list processes locking resource.");
            }
            else
            {
                // Only the first process found is reported, even when several hold the file.
                return processes[0].MainWindowTitle;
            }
        }
        finally
        {
            RestartManager.RmEndSession(dwSessionHandle);
        }
    }
}
