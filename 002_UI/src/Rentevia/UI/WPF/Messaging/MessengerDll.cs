using System;
using System.Runtime.InteropServices;

namespace Rentevia.UI.WPF.Messaging
{
    /// <summary>
    /// This class provides all exported functions of the nnw::Messenger DLL.
    /// </summary>
    public static class MessengerDll
    {
        //### ERROR CODES ### (windows_error.h)
        public const uint PipeErrorSuccess = 0;
        
        //#/////////////////////////////
        // Client
        //#/////////////////////////////

        /// <summary>
        /// Creates a connection with the provided base name for the current user.
        /// </summary>
        [DllImport("Messenger_DLL.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pipe_createClientForCurrentUser(string baseName);

        /// <summary>
        /// Synchronously sends a message to the connected server and returns server's answer.
        /// </summary>
        [DllImport("Messenger_DLL.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint pipe_send(IntPtr client, string message, out IntPtr outputBuffer);

        /// <summary>
        /// Checks whether the connected pipe server is available.
        /// </summary>
        [DllImport("Messenger_DLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool pipe_serverAvailable(IntPtr client);

        /// <summary>
        /// Called by the native server once per request. Must return an answer allocated with
        /// pipe_allocCopy. Cdecl must match the library's calling convention.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr GetAnswerToRequestDelegate(IntPtr requestCstringPtr);

        //#/////////////////////////////
        // Server
        //#/////////////////////////////

        /// <summary>
        /// Creates an answering server based on the provided base name for current user.
        /// </summary>
        [DllImport("Messenger_DLL.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pipe_createServerForCurrentUser(string baseName,
            int instanceLimit,
            GetAnswerToRequestDelegate getAnswerToRequest,
            bool fallbackToUnsafePipe);

        /// <summary>
        /// Tells an answering server to start asynchronously listening for connections.
        /// </summary>
        [DllImport("Messenger_DLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern uint pipe_startListening(IntPtr server);

        //#/////////////////////////////
        // Memory management
        //#/////////////////////////////

        /// <summary>
        /// Allocates a new cstring which will contain a copy of the provided c++ string.
        /// </summary>
        [DllImport("Messenger_DLL.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr pipe_allocCopy(string stringToCopy);

        /// <summary>
        /// Frees the cstring (of a nnw::pipe::buffer) which is owned by the nnw::Messenger.
        /// </summary>
        [DllImport("Messenger_DLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void pipe_delete(out IntPtr memoryPointer);

        /// <summary>
        /// Frees the memory of an unused connection.
        /// After this call, the client cannot be used anymore.
        /// </summary>
        [DllImport("Messenger_DLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void pipe_deleteClient(out IntPtr client);

        /// <summary>
        /// Frees the memory of an unused pipe server.
        /// </summary>
        [DllImport("Messenger_DLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void pipe_deleteServer(out IntPtr server);
    }
}
