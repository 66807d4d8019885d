/*
 * P/Invoke bindings for the libu2f-host native library, all using the cdecl convention, with
 * native return codes read directly as the Status enum. Callers follow a fixed order: GlobalInit,
 * InitDevices for a handle, DiscoverDevices, then Register, Authenticate or SendRecv against that
 * handle, and finally DevicesDone and GlobalDone. Native functions that hand back C string
 * pointers are private; their public wrappers copy the text into managed strings with
 * Marshal.PtrToStringAnsi and return the status unchanged.
 */
using System;
using System.Runtime.InteropServices;
using Rentevia.Core.Annotations;

namespace Rentevia.UI.WPF.U2F
{
    /// <summary>
    /// Wraps the u2f C# methods from https://github.com/Yubico/c-u2f-host.
    /// </summary>
    public static class U2FNative
    {
        /// <summary>
        /// Values mirror the native return codes: Ok is zero and every failure is negative, and
        /// ErrorResponseData turns each of them into a fixed phrase.
        /// </summary>
        public enum Status
        {
            Ok = 0,
            MemoryError = -1,
            TransportError = -2,
            JsonError = -3,
            Base64Error = -4,
            NoU2FDevice = -5,
            AuthenticatorError = -6,
            TimeoutError = -7,
            SizeError = -8
        }

        /// <summary>
        /// Passed straight through to the register and authenticate calls; the handler always sends
        /// RequestUserPresence.
        /// </summary>
        public enum CommandFlags
        {
            RequestUserPresence = 0x1,
        }

        /// <summary>
        /// Passed to GlobalInit; the handler uses None.
        /// </summary>
        public enum InitFlags
        {
            None = 0,
            Debug = 1
        }

        /// <summary>
        /// CharSet.Ansi marshals challenge and origin as narrow C strings; the response comes back
        /// as a raw pointer so the public Register wrapper can turn it into a string.
        /// </summary>
        [DllImport("libu2f-host-0.dll", EntryPoint="u2fh_register", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
        private static extern Status RegisterInternal(IntPtr devices, string challenge, string origin, out IntPtr response, CommandFlags commandFlags);

        /// <summary>
        /// Same signature as the register import; the handler reaches it through Authenticate with
        /// the serialized challenge and its AppId as origin.
        /// </summary>
        [DllImport("libu2f-host-0.dll", EntryPoint = "u2fh_authenticate", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern Status AuthenticateInternal(IntPtr devices, string challenge, string origin, out IntPtr response, CommandFlags commandFlags);

        /// <summary>
        /// length is passed by reference so the native side can both read it and write it back.
        /// </summary>
        [DllImport("libu2f-host-0.dll", EntryPoint = "u2fh_get_device_description", CallingConvention = CallingConvention.Cdecl)]
        private static extern Status GetDeviceDescriptionInternal(IntPtr devices, uint index, out IntPtr deviceDescription, ref uint length);

        /// <summary>
        /// Must run before any device call; the handler calls it once per request and pairs it with
        /// GlobalDone.
        /// </summary>
        [DllImport("libu2f-host-0.dll", EntryPoint = "u2fh_global_init", CallingConvention = CallingConvention.Cdecl)]
        public static extern Status GlobalInit(InitFlags initFlags);

        [DllImport("libu2f-host-0.dll", EntryPoint = "u2fh_global_done", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GlobalDone();

        /// <summary>
        /// Takes the raw integer code, so any Status can be passed after a cast to int.
        /// </summary>
        [DllImport("libu2f-host-0.dll", EntryPoint = "u2fh_strerror", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ErrorStringInternal(int errorCode);

        public static string ErrorString(int errorCode)
        {
            // Copies the message text into a managed string; a zero pointer gives null.
            return Marshal.PtrToStringAnsi(ErrorStringInternal(errorCode));
        }

        [DllImport("libu2f-host-0.dll", EntryPoint = "u2fh_strerror_name", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ErrorStringNameInternal(int errorCode);

        public static string ErrorStringName(int errorCode)
        {
            // Same conversion for the symbolic name of the code.
            return Marshal.PtrToStringAnsi(ErrorStringNameInternal(errorCode));
        }

        /// <summary>
        /// Discover U2F devices.
        /// </summary>
        /// <param name="devices">devices handle</param>
        /// <param name="maxIndex">maximum number of discovered devices</param>
        /// <returns>status code</returns>
        [DllImport("libu2f-host-0.dll", EntryPoint = "u2fh_devs_discover", CallingConvention = CallingConvention.Cdecl)]
        public static extern Status DiscoverDevices(IntPtr devices, out uint maxIndex);

        /// <summary>
        /// Deinitialize device handle.
        /// </summary>
        /// <param name="devices">device handle</param>
        [DllImport("libu2f-host-0.dll", EntryPoint = "u2fh_devs_done", CallingConvention = CallingConvention.Cdecl)]
        public static extern void DevicesDone(IntPtr devices);

        /// <summary>
        /// Send APDU and receive reply.
        /// </summary>
        /// <param name="devices">device handle</param>
        /// <param name="index">index to device</param>
        /// <param name="cmd">command byte</param>
        /// <param name="send">data to send</param>
        /// <param name="sendlen">length of send</param>
        /// <param name="recv">data returned</param>
        /// <param name="recvLen"> On input, the number of valid bytes in recv.  On output, the number of valid bytes in recv.</param>
        /// <returns>status code</returns>
        [DllImport("libu2f-host-0.dll", EntryPoint = "u2fh_sendrecv", CallingConvention = CallingConvention.Cdecl)]
        public static extern Status SendRecv(IntPtr devices, uint index, byte cmd, byte[] send, ushort sendlen, byte[] recv, out uint recvLen);

        /// <summary>
        /// Check if device is alive.
        /// </summary>
        /// <param name="devices">device handle</param>
        /// <param name="index">index to device</param>
        [DllImport("libu2f-host-0.dll", EntryPoint = "u2fh_is_alive", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsAlive(IntPtr devices, uint index);

        /// <summary>
        /// Initialize u2f host devices handle.
        /// </summary>
        /// <param name="devices">handle</param>
        /// <returns>status code</returns>
        [DllImport("libu2f-host-0.dll", EntryPoint = "u2fh_devs_init", CallingConvention = CallingConvention.Cdecl)]
        public static extern Status InitDevices(out IntPtr devices);

        /// <summary>
        /// Perform a registration operation.
        /// This method blocks until a registration response is received, a protocol error
        /// occurs, or the token is unplugged.
        /// </summary>
        /// <param name="devices">device handle</param>
        /// <param name="challenge">containing a websafe-base64 encoded client challenge.</param>
        /// <param name="origin">containing the web origin of the site making the request</param>
        /// <param name="response"></param>
        /// <param name="commandFlags"></param>
        /// <returns>status</returns>
        /// <remarks>
        /// In some cases this method may never return, blocking the calling thread indefinitely.
        /// Some brokens tokens may cause these errors.
        /// </remarks>
        public static Status Register(IntPtr devices, string challenge, string origin, [CanBeNull] out string response, CommandFlags commandFlags)
        {
            // The status is returned as is, whether or not the native side set the pointer.
            var status = RegisterInternal(devices, challenge, origin, out var pointer, commandFlags);
            // The pointer is read even when status is not Ok; a zero pointer gives null, which is
            // why response is marked CanBeNull.
            response = Marshal.PtrToStringAnsi(pointer);
            return status;
        }

        /// <summary>
        /// Perform an authentication operation.
        /// </summary>
        /// <param name="devices"></param>
        /// <param name="challenge"></param>
        /// <param name="origin"></param>
        /// <param name="response"></param>
        /// <param name="commandFlags"></param>
        /// <returns>status code</returns>
        public static Status Authenticate(IntPtr devices, string challenge, string origin, [CanBeNull] out string response, CommandFlags commandFlags)
        {
            // Called once per challenge by the handler, with the challenge serialized to JSON and
            // its AppId as origin.
            var status = AuthenticateInternal(devices, challenge, origin, out var pointer, commandFlags);
            // The handler deserializes this string only when the status is Ok, so a null response
            // on failure is never parsed there.
            response = Marshal.PtrToStringAnsi(pointer);
            return status;
        }

        /// <summary>
        /// Get the good old USB descriptor string for the device.
        /// </summary>
        /// <param name="devices"></param>
        /// <param name="index"></param>
        /// <param name="deviceDescription"></param>
        /// <param name="length"></param>
        /// <returns>Status</returns>
        public static Status GetDeviceDescription(IntPtr devices, uint index, [CanBeNull] out string deviceDescription, ref uint length)
        {
            // length goes in with the caller's value and comes back with whatever the native side
            // writes into it.
            var status = GetDeviceDescriptionInternal(devices, index, out var pointer, ref length);
            // The copy reads up to the first null byte rather than using length; a zero pointer
            // gives a null description.
            deviceDescription = Marshal.PtrToStringAnsi(pointer);
            return status;
        }
    }
}
