/*
 * Runs a per-user named-pipe command server: a message pipe whose DACL holds one allow entry for
 * the current account's SID receives space-separated command lines, hands them to
 * CommandLineParser, and writes the captured output back as a NUL-terminated UTF-8 reply.
 * StartListeningAsync moves StartListening onto a pool thread, which first retries until the pipe
 * handle exists and then serves clients one at a time on that single handle. Each client is
 * connected, read in full, dispatched, answered, then flushed and disconnected before the next
 * connect. The handle sits in a static field shared by all instances and is closed by the
 * finalizer.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using Rentevia.UI.WPF;

using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    /// In-memory console: everything written to Console accumulates in the builder until PopString
    /// takes it.
    /// </summary>
    public class StringBuilderConsole
    {
        StringBuilder _stringBuilder;
        public StringWriter Console { get; private set; }

        public StringBuilderConsole()
        {
            _stringBuilder = new StringBuilder();
            Console = new StringWriter(_stringBuilder);
        }

        public string PopString()
        {
            var res = _stringBuilder.ToString();
            // Clearing lets the same instance be reused without repeating earlier output.
            _stringBuilder.Clear();
            return res;
        }
    }

    public class MessageReciever
    {
        /// <summary>
        /// Used for both pipe buffers and for each read chunk, so longer messages arrive in several
        /// reads.
        /// </summary>
        static uint RECV_BUFFERSIZE = 8191;
        /// <summary>
        /// Static, so every instance shares one handle and any instance's finalizer closes it.
        /// </summary>
        static IntPtr pipe = IntPtr.Zero;

        private RenteviaApp App;
        public MessageReciever(RenteviaApp App)
        {
            this.App = App;
        }

        ~MessageReciever()
        {
            if (pipe != IntPtr.Zero)
            {
                PipeNative.CloseHandle(pipe);
            }
        }

        public void StartListeningAsync()
        {
            // StartListening never returns and has no awaits, so it blocks the pool thread it is
            // started on.
            Task.Factory.StartNew(() => StartListening());
        }

        string GetFQUserName()
        {
            return Environment.UserDomainName + "\\" + Environment.UserName;
        }

        public async void StartListening()
        {
            string pipeName = GetPipeName();

            // Starting capacities for the two buffers filled by the account lookup; they grow
            // below if the lookup reports larger sizes.
            uint maxDomain = 128;
            uint maxName = 512;
            IntPtr psidDomainPtr = Marshal.AllocHGlobal((int)maxDomain);
            IntPtr psidNamePtr = Marshal.AllocHGlobal((int)maxName);

            IntPtr pSecurity = IntPtr.Zero;

            // Any exception in the setup, including the rethrown SecurityException, is caught at
            // the bottom and the whole setup is retried at once, with no delay or limit.
            bool ready = false;
            while (!ready)
            {
                try
                {
                    SECURITY_DESCRIPTOR sd;
                    SECURITY_ATTRIBUTES sa;

                    IntPtr pSa;

                    try
                    {
                        uint cbDomain = 0;
                        uint cbSid = 0;
                        uint sidtype;
                        // This call gets null buffers and only reports the sizes it needs in
                        // cbDomain and cbSid; its return value is ignored.
                        SecurityNative.LookupAccountNameW(IntPtr.Zero, GetFQUserName(), IntPtr.Zero, out cbDomain, IntPtr.Zero, out cbSid, out sidtype);

                        // Each buffer is reallocated only when the reported size exceeds its
                        // current capacity, so a later retry reuses large enough buffers.
                        if (cbDomain > maxDomain)
                        {
                            maxDomain = cbDomain;
                            Marshal.FreeHGlobal(psidDomainPtr);
                            psidDomainPtr = Marshal.AllocHGlobal((int)maxDomain);
                        }

                        if (cbSid > maxName)
                        {
                            maxName = cbSid;
                            Marshal.FreeHGlobal(psidNamePtr);
                            psidNamePtr = Marshal.AllocHGlobal((int)maxName);
                        }

                        if (!SecurityNative.LookupAccountNameW(IntPtr.Zero, GetFQUserName(), psidDomainPtr, out cbDomain, psidNamePtr, out cbSid, out sidtype))
                        {
							throw new SecurityException();
                        }

                        // The ACL holds its header plus one allow entry whose trailing field is
                        // replaced by the SID, so the field's size is subtracted and the SID
                        // length added.
                        uint aclSize = (uint)(Marshal.SizeOf(typeof(ACL)) + Marshal.SizeOf(typeof(ACCESS_ALLOWED_ACE)) - Marshal.SizeOf(typeof(ushort)) + SecurityNative.GetLengthSid(psidDomainPtr));

                        // Rounds up to a multiple of sizeof(int): a sum of 46 becomes (46 + 3) &
                        // ~3 = 48, while 48 stays 48.
                        aclSize = (uint)((uint)((aclSize) + Marshal.SizeOf(typeof(int)) - 1) & ((uint)~(Marshal.SizeOf(typeof(int)) - 1)));

                        // On a retry the ACL from the last attempt is freed before a new one is
                        // sized.
                        if(pSecurity != IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(pSecurity);
                        }

                        pSecurity = Marshal.AllocHGlobal((int)aclSize);

                        if (!SecurityNative.InitializeAcl(pSecurity, aclSize, 2)) /*ACL_REVISION */
                        {
                            throw new SecurityException();                                
                        }

                        // An access mask of uint.MaxValue sets every bit, granting the looked-up
                        // SID all rights; no other entry is added.
                        if (!SecurityNative.AddAccessAllowedAce(pSecurity, 2, uint.MaxValue, psidDomainPtr))
                        {
                            throw new SecurityException();
                        }

                    }
                    catch (SecurityException)
                    {
                        Log.Core.Error("Failed to set security for the pipe, trying again.");

                        // Freeing and zeroing here keeps the check at the top of the next attempt
                        // from freeing the same block twice.
                        if (pSecurity != IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(pSecurity);
                            pSecurity = IntPtr.Zero;
                        }

                        throw;
                    }

                    // Revision 1 is required before the descriptor can take a DACL.
                    SecurityNative.InitializeSecurityDescriptor(out sd, 1);

                    // The descriptor refers to the ACL at pSecurity instead of copying it, so that
                    // memory must stay allocated while the pipe is created.
                    SecurityNative.SetSecurityDescriptorDacl(ref sd, true, pSecurity, false);

                    sa = new SECURITY_ATTRIBUTES();
                    sa.lpSecurityDescriptor = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SECURITY_DESCRIPTOR)));
                    Marshal.StructureToPtr(sd, sa.lpSecurityDescriptor, false);
                    sa.bInheritHandle = false;
                    // nLength must hold the structure size before the attributes are copied to
                    // unmanaged memory for CreateNamedPipe.
                    sa.nLength = Marshal.SizeOf(typeof(SECURITY_ATTRIBUTES));

                    pSa = Marshal.AllocHGlobal(sa.nLength);
                    Marshal.StructureToPtr(sa, pSa, false);

                    /* open pipe */
                    pipe = PipeNative.CreateNamedPipe(pipeName, PipeOpenMode.PIPE_ACCESS_DUPLEX, PipeMode.PIPE_TYPE_MESSAGE | PipeMode.PIPE_READMODE_MESSAGE | PipeMode.PIPE_WAIT, (uint)255, RECV_BUFFERSIZE, RECV_BUFFERSIZE, 0, pSa);

                    // The pipe is created with message type and read mode, blocking calls, 255
                    // (the Win32 value for unlimited instances), 8191-byte buffers and the default
                    // timeout; -1 is INVALID_HANDLE_VALUE, which sends control back to the retry
                    // loop.
                    if (pipe.ToInt32() == -1)
                    {
                        throw new Exception("MessageReceiver: couldn't open pipe - trying again");
                    }

                    ready = true;
                }
                catch (Exception)
                {
                    /* if pipe couldn't be opened, try again */
                }
            }

            /* listen for incoming messages */
            while (true)
            {
                try
                {
                    try
                    {
                        // Error 535 (ERROR_PIPE_CONNECTED) means a client connected before this
                        // call, which still counts as connected.
                        bool connected = PipeNative.ConnectNamedPipe(pipe, IntPtr.Zero) || (PipeNative.GetLastError() == 535);
                        if (!connected)
                        {
                            throw new Exception("MessageReceiver: couldn't connect to pipe - trying again");
                        }

                        byte[] buf = new byte[RECV_BUFFERSIZE];
                        uint len;
                        bool success;

                        // A message can span several reads; each read's bytes are appended here
                        // until the whole message is in.
                        ArrayList receivedBytes = new ArrayList();
                        do
                        {
                            /* read incoming message from pipe (= add-on) */
                            success = PipeNative.ReadFile(pipe, buf, RECV_BUFFERSIZE, out len, IntPtr.Zero);
                            // Only the first len bytes are taken, so stale bytes from an earlier,
                            // longer read are not appended.
                            receivedBytes.AddRange(buf.Take((int)len).ToArray());
                        } while (!success && PipeNative.GetLastError() == 234);

                        if (!success)
                        {
                            throw new Exception("MessageReceiver: couldn't read from pipe - trying again");
                        }

                        // Error 234 (ERROR_MORE_DATA) ended the loop above each time the message
                        // did not fit; any other failure is thrown here.
                        byte[] args = (byte[])receivedBytes.ToArray(typeof(byte));

                        /* encode message from pipe byte[] to UTF8 String */
                        string msg = Encoding.UTF8.GetString(args).TrimEnd('\0');

                        /* the console is connected to internal stringbuilder for now, until we decide how to use it */
                        StringBuilderConsole console = new StringBuilderConsole();
                        // Splitting on spaces with empty entries removed turns "cmd  a b" into
                        // ["cmd", "a", "b"]; quotes get no special handling.
                        CommandLineParser.Instance.DispatchCommandFromPipe(msg.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), console.Console);
                        // The trailing NUL marks the end of the reply, matching the NULs trimmed
                        // from incoming messages.
                        byte[] input = System.Text.Encoding.UTF8.GetBytes(console.PopString() + '\0');

                        /* write the command output back to the pipe */
                        success = PipeNative.WriteFile(pipe, input, (uint)input.Length, out len, IntPtr.Zero);
                        if (!success)
                        {
                            throw new Exception("MessageReceiver: client didn't need an answer (most likely)");
                        }
                    }
                    catch (Exception e1)
                    {
                        // Each failed exchange is only logged, so one bad client does not stop the
                        // listening loop.
                        Log.CLI.Warn(e1);
                    }
                }
                finally
                {
                    try
                    {
                        /* close pipe in order for the add-on to apply the result */
                        PipeNative.FlushFileBuffers(pipe);
                        // Flushing first waits until the client has read the reply; disconnecting
                        // frees the same handle for the next ConnectNamedPipe call.
                        PipeNative.DisconnectNamedPipe(pipe);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Builds pipe rules for Users (read/write), the current user and SYSTEM (full control),
        /// each added on its own so one failure does not skip the rest.
        /// </summary>
        private bool GetPipeSecurity(out PipeSecurity ps)
        {
            bool success = false;
            ps = new PipeSecurity();

            try
            {
                ps.AddAccessRule(new PipeAccessRule("Users", PipeAccessRights.ReadWrite, AccessControlType.Allow));
            }
            catch (Exception)
            {
                success = true;
            }

            try
            {
                WindowsIdentity user = WindowsIdentity.GetCurrent();
                if (user != null)
                {
                    ps.AddAccessRule(new PipeAccessRule(user.Name, PipeAccessRights.FullControl, AccessControlType.Allow));
                }
            }
            catch (Exception)
            {
                success = true;
            }

            try
            {
                ps.AddAccessRule(new PipeAccessRule("SYSTEM", PipeAccessRights.FullControl, AccessControlType.Allow));
            }
            catch (Exception)
            {
                success = true;
            }

            // The local flag is set on any failure, so true is returned only when all three rules
            // were added.
            return !success;
        }

        private string GetPipeName()
        {
            return @"\\.\pipe\RenteviaPipe_" + Convert.ToBase64String(Encoding.UTF8.GetBytes(GetFQUserName()));
        }
    }   

}
