/*
 * A hidden WPF window that turns WM_COPYDATA messages sent to its handle into .NET events. Once
 * its HwndSource exists, it hides itself and hooks its message procedure. Each received string is
 * split on '|' into a command name and arguments, and the event matching the command is raised.
 * The session passed in is only stored.
 */
using Rentevia.Common;
using Rentevia.Core.ISessions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Rentevia.UserInterface
{
    /// <summary>
    /// Interaction logic for HiddenWindowForWndProc.xaml
    /// </summary>
    public partial class HiddenWindowForWndProc : Window
    {
        /// <summary>
        /// The Win32 message used to pass a block of data to a window.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;

        public ISession Session { get; set; }

        public HiddenWindowForWndProc(ISession session)
        {
            Session = session;
            InitializeComponent();
        }

        public event MessageRecieved ShareMessageRecieved;
        public event MessageRecieved ManageLocationMessageRecieved;
        public event MessageRecieved EncryptMessageRecieved;
        public event MessageRecieved DecryptMessageRecieved;
        public event MessageRecieved ShowPlainMessageRecieved;
        public event MessageRecieved SettingsMessageRecieved;
        public event MessageRecieved AddEncryptedFolderMessageRecieved;

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // Hidden at once, since the window exists only to own a window handle.
            Visibility = Visibility.Hidden;

            var src = PresentationSource.FromVisual(this) as HwndSource;
            // The hook can only be added here, because the HwndSource does not exist until the
            // source is initialized.
            src.AddHook(Hook);
        }

        private IntPtr Hook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_COPYDATA)
            {
                var copyDataStruct = (NativeMethods.COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(NativeMethods.COPYDATASTRUCT));
                // PtrToStringAuto reads lpData as a null-terminated string in the platform default
                // encoding.
                var data = Marshal.PtrToStringAuto(copyDataStruct.lpData);
                if (data != null)
                {
                    // Example: "ENCRYPT|a.txt|b.txt" gives eventType "ENCRYPT" and args {"a.txt",
                    // "b.txt"}, while "SETTINGS" gives an empty args array.
                    var eventType = data.Split('|')[0];
                    var args = new List<string>(data.Split('|')).Skip(1).ToArray();
                    var eventArgs = new MessageEventArgs(args);

                    // MANAGE_LOCATION and SETTINGS receive MessageEventArgs with null Args. Each
                    // event is invoked without a null check, so every command that can arrive
                    // needs a subscribed handler.
                    if (eventType == "MANAGE_LOCATION")
                    {
                        ManageLocationMessageRecieved(this, new MessageEventArgs());
                    }
                    if (eventType == "ENCRYPT")
                    {
                        EncryptMessageRecieved(this, eventArgs);
                    }
                    if (eventType == "DECRYPT")
                    {
                        DecryptMessageRecieved(this, eventArgs);
                    }
                    if (eventType == "SHARE")
                    {
                        ShareMessageRecieved(this, eventArgs);
                    }
                    if ((eventType == "SHOW_PLAIN_FILE") || (eventType == "SHOW_PLAIN_FOLDER"))
                    {
                        ShowPlainMessageRecieved(this, eventArgs);
                    }
                    if (eventType == "SETTINGS")
                    {
                        SettingsMessageRecieved(this, new MessageEventArgs());
                    }
                    if (eventType == "ADD_ENCRYPTED_FOLDER")
                    {
                        AddEncryptedFolderMessageRecieved(this, eventArgs);
                    }
                }
            }
            
            // Returns zero and leaves handled false, so WPF also processes the message as usual.
            return IntPtr.Zero;
        }
    }
}
