/*
 * Runs a hidden window on a thread-pool thread and turns its device-change messages into updates
 * of the desktop location list. The constructor, reached through GetInstance or EnsureInstance,
 * queues RunMessageLoop. RunMessageLoop creates the window and sets windowCreated, which lets
 * WaitForWindowHandle return the handle. The static WindowProc acts only while an instance exists
 * and DesktopLocationManager is auto-refreshing. Destroy posts a message to the window, which ends
 * the loop, and clears the singleton.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Rentevia.Common;
using Rentevia.Core;
using Rentevia.Desktop.Locations;

internal sealed partial class DeviceChangeListener
{
    #region Fields

    /// <summary>
    /// Kept in a field because native code calls the function pointer taken from it; without this
    /// reference the garbage collector could reclaim the delegate while the window still uses it.
    /// </summary>
    private readonly WindowProcDelegate windowProc = new WindowProcDelegate(WindowProc);
    private IntPtr windowHandle = IntPtr.Zero;
    /// <summary>
    /// Set once, after CreateWindowEx has assigned windowHandle, so callers of WaitForWindowHandle
    /// never read the handle before it exists.
    /// </summary>
    private readonly ManualResetEvent windowCreated = new ManualResetEvent(false);

    #endregion

    #region Constructors

    private DeviceChangeListener()
    {
        // Returns before the window exists; the queued loop then occupies the pool thread for the
        // window's whole life.
        ThreadPool.QueueUserWorkItem(OnThreadStart, null);
    }

    #endregion

    private static DeviceChangeListener instance = null;

    #region StaticProperties

    public static DeviceChangeListener GetInstance()
    {
        bool isMissing = instance == null;
        if (isMissing)
        {
            EnsureInstance();
        }

        DeviceChangeListener result = instance;
        return result;
    }

    #endregion

    #region Methods

    public IntPtr WaitForWindowHandle()
    {
        windowCreated.WaitOne();
        IntPtr handle = windowHandle;
        return handle;
    }

    public static void EnsureInstance()
    {
        bool isMissing = instance == null;
        if (isMissing)
        {
            instance = new DeviceChangeListener();
        }
    }

    public static void Destroy()
    {
        bool exists = instance != null;
        if (exists)
        {
            // Posting 0x0010 lets the window's own thread destroy it and end the loop in RunMessageLoop.
            PostMessage(instance.windowHandle, 0x0010, IntPtr.Zero, IntPtr.Zero);
            // With the field cleared, WindowProc passes every further message to DefWindowProc,
            // even before the window thread has handled the posted message.
            instance = null;
        }
    }

    private void RunMessageLoop()
    {
        NativeMethods.WNDCLASS windowClass;
        windowClass = new NativeMethods.WNDCLASS();
        windowClass.lpfnWndProc = Marshal.GetFunctionPointerForDelegate(windowProc);
        windowClass.hInstance = NativeMethods.GetModuleHandle(IntPtr.Zero);
        windowClass.lpszClassName = ResourceStrings.Lookup(-1056252364);
        NativeMethods.RegisterClass(ref windowClass);
        windowHandle = NativeMethods.CreateWindowEx(0, ResourceStrings.Lookup(-1056252364), ResourceStrings.Lookup(-1056252364), 0, 0, 0, 0, 0, IntPtr.Zero, IntPtr.Zero, NativeMethods.GetModuleHandle(IntPtr.Zero), IntPtr.Zero);
        windowCreated.Set();

        NativeMethods.MSG message;
        message = new NativeMethods.MSG();

        bool keepRunning;
        do
        {
            // Reads only messages for this window handle, so the loop sees its own 0x0010 message
            // and stops after dispatching it, which destroys the window.
            NativeMethods.GetMessage(ref message, windowHandle, 0, 0);
            NativeMethods.DispatchMessage(ref message);
            // Ends after dispatching either of these two messages, so the pool thread is released
            // once the window is closing.
            keepRunning = !(message.message == 0x0002 || message.message == 0x0010);
        } while (keepRunning);
    }

    private static IntPtr WindowProc(IntPtr hWnd, uint message, IntPtr wParam, IntPtr lParam)
    {
        bool isListening =
            instance != null &&
            DesktopLocationManager.Instance != null &&
            DesktopLocationManager.Instance.IsAutoRefreshing;
        if (isListening && message == 0x0219u)
        {
            // For device-change messages, wParam holds the event code and lParam points to a
            // broadcast structure whose layout depends on that event.
            var deviceEvent = (NativeMethods.WM_DEVICECHANGE_EVENTS) wParam.ToInt32();

            NativeMethods.DEV_BROADCAST_HDR header;
            switch (deviceEvent)
            {
                case NativeMethods.WM_DEVICECHANGE_EVENTS.DBT_DEVICEARRIVAL:
                {
                    // Arrivals on the volume whose drive letter is configured in the settings only
                    // break to DefWindowProc; nothing is refreshed.
                    bool isOwnVolume = IsOwnVolume(lParam);

                    if (isOwnVolume)
                    {
                        break;
                    }

                    DesktopLocationManager.Instance.RefreshLocations(false);
                    // Returning 1 reports the message as handled, so DefWindowProc is not called.
                    return (IntPtr) 1;
                }
                case NativeMethods.WM_DEVICECHANGE_EVENTS.DBT_DEVNODES_CHANGED:
                {
                    DesktopLocationManager.Instance.RefreshLocations(true);
                    return (IntPtr) 1;
                }
                case NativeMethods.WM_DEVICECHANGE_EVENTS.DBT_DEVICEQUERYREMOVE:
                {
                    header = (NativeMethods.DEV_BROADCAST_HDR) Marshal.PtrToStructure(lParam, typeof (NativeMethods.DEV_BROADCAST_HDR));

                    // The common header is read first to learn the device type; only type 6 is
                    // read again as the larger DEV_BROADCAST_HANDLE structure.
                    bool isHandle = header.dbch_devicetype == 6u;
                    if (isHandle)
                    {
                        var context = new DeviceHandleContext
                        {
                            Handle = (NativeMethods.DEV_BROADCAST_HANDLE) Marshal.PtrToStructure(lParam, typeof (NativeMethods.DEV_BROADCAST_HANDLE))
                        };

                        // Takes the first stored location that DeviceHandleContext.Matches
                        // accepts; if none is accepted, nothing is removed, but the message is
                        // still answered with 1.
                        IDesktopLocation location = DesktopLocationManager.Instance
                            .StoredDesktopLocations
                            .FirstOrDefault(context.Matches);

                        bool found = location != null;
                        if (found)
                        {
                            DesktopLocationManager.Instance.RemoveDesktopLocation(location, true);
                        }

                        return (IntPtr) 1;
                    }

                    break;
                }
            }
        }

        return NativeMethods.DefWindowProc(hWnd, message, wParam, lParam);
    }

    private static bool IsOwnVolume(IntPtr lParam)
    {
        var volume = (NativeMethods.DEV_BROADCAST_VOLUME) Marshal.PtrToStructure(lParam, typeof (NativeMethods.DEV_BROADCAST_VOLUME));
        // Only the lowest set bit of the unit mask is used, and it is compared with the first
        // character of the configured drive letter.
        char driveLetter = GetDriveLetter(volume.dbcv_unitmask);

        bool isOwn = DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter.FirstOrDefault() == driveLetter;

        return isOwn;
    }

    private static char GetDriveLetter(uint unitMask)
    {
        // Counts right shifts until bit 0 is set, then maps the count to a letter: mask 0x4
        // (binary 100) stops at index 2 and yields 'C'.
        char index = '\0';

        while (index < 26)
        {
            bool isSet = ((unitMask & 0x00000001) != 0);
            if (isSet)
            {
                break;
            }

            unitMask >>= 1;
            index++;
        }

        char letter = (char) (index + 'A');

        return letter;
    }

    private void OnThreadStart(object state)
    {
        RunMessageLoop();
    }

    #endregion

    private delegate IntPtr WindowProcDelegate(IntPtr p0, uint p1, IntPtr p2, IntPtr p3);

    /// <summary>
    /// Queues the message without waiting for it to be handled, so Destroy returns before the
    /// window thread processes it.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    private sealed partial class DeviceHandleContext
    {
        #region Fields

        public NativeMethods.DEV_BROADCAST_HANDLE Handle;

        #endregion
    }
}
