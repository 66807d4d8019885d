using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.UI.ViewModels;
using Fenvivia.Common.Logging;
using Images = Rentevia.Resources.Images;

namespace Rentevia.UI.Common
{
    /// <summary>
    /// The app's tray icon: its menu opens the drive, the settings, help and about, or exits; its
    /// state and connection show in icon and tooltip; notifications are shown one at a time as
    /// balloons, and clicking one runs the action it came with.
    /// </summary>
    public class SecNotifyIcon
    {
        private class Notification
        {
            public string Title;
            public string Text;
            public ToolTipIcon Icon;
            public Action OnClick;
        }

        private readonly ISecNotifyIconDelegate _delegate;
        private readonly NotifyIcon _notifyIcon;
        private readonly Queue<Notification> _queuedNotifications = new Queue<Notification>();
        private readonly object _lock = new object();
        private Notification _shownNotification;
        private SecNotifyIconState _state = SecNotifyIconState.LoggedOut;
        private ConnectionState _connectionState = ConnectionState.Online;

        public SecNotifyIcon(ISecNotifyIconDelegate @delegate)
        {
            _delegate = @delegate;
            _notifyIcon = new NotifyIcon
            {
                Icon = Images.Rentevia_Icon_32_ico,
                ContextMenuStrip = new ContextMenuStrip()
            };
            _notifyIcon.ContextMenuStrip.Items.AddRange(new ToolStripItem[]
            {
                new TrackedTSMenuItem(SecStrings.LAB_OpenBcDrive, (sender, args) => _delegate.OpenDrive()),
                new TrackedTSMenuItem(SecStrings.LAB_Settings, (sender, args) => _delegate.Navigate(this, SecNavigationEventArgs.SettingsArgs)),
                new TrackedTSMenuItem(SecStrings.LAB_Help, (sender, args) => _delegate.Navigate(this, SecNavigationEventArgs.HelpArgs)),
                new TrackedTSMenuItem(SecStrings.LAB_About, (sender, args) => _delegate.Navigate(this, SecNavigationEventArgs.AboutArgs)),
                new ToolStripSeparator(),
                new TrackedTSMenuItem(SecStrings.LAB_Exit, (sender, args) => _delegate.Exit())
            });
            _notifyIcon.DoubleClick += (sender, args) => _delegate.OpenDrive();
            _notifyIcon.BalloonTipClicked += OnBalloonTipClicked;
            _notifyIcon.BalloonTipClosed += (sender, args) => ShowNextNotification(true);
            UpdateTooltip();
        }

        public bool Visible
        {
            get { return _notifyIcon.Visible; }
            set { _notifyIcon.Visible = value; }
        }

        public void ChangeState(SecNotifyIconState state)
        {
            Log.UI.Info("SecNotifyIcon::ChangeState()", state);
            _state = state;
            // The busy icon shows while the drive is being mounted or released.
            _notifyIcon.Icon = state == SecNotifyIconState.Mounting || state == SecNotifyIconState.Exiting
                ? Images.RenteVia_Icon_32_ico_Progress
                : Images.Rentevia_Icon_32_ico;
            UpdateTooltip();
        }

        public void SetConnectionState(ConnectionState connectionState)
        {
            _connectionState = connectionState;
            UpdateTooltip();
        }

        public void ShowNotification(string title, string text, ToolTipIcon icon, Action onClick)
        {
            Enqueue(new Notification { Title = title, Text = text, Icon = icon, OnClick = onClick });
        }

        /// <summary>
        /// With showSettingsOnClick, clicking the notification opens the location settings.
        /// </summary>
        public void ShowNotification(string title, string text, ToolTipIcon icon, bool showSettingsOnClick)
        {
            ShowNotification(title, text, icon, showSettingsOnClick ? () => _delegate.Navigate(this, SecNavigationEventArgs.SettingsArgs) : (Action)null);
        }

        /// <summary>
        /// A notification about one item of the drive.
        /// </summary>
        public void ShowNotification(string title, string text, ToolTipIcon icon, string virtualPath, Action onClick = null)
        {
            Log.UI.Info("SecNotifyIcon::ShowNotification()", virtualPath);
            ShowNotification(title, text, icon, onClick);
        }

        /// <summary>
        /// A notification about one item of the drive that a process tried to write.
        /// </summary>
        public void ShowNotification(string title, string text, ToolTipIcon icon, string virtualPath, string processName, Action onClick)
        {
            Log.UI.Info("SecNotifyIcon::ShowNotification()", new { virtualPath, processName });
            ShowNotification(title, text, icon, onClick);
        }

        public void ShowNotification(SecDetailedException exception)
        {
            ShowNotification(exception.Title, exception.MessageWithoutTitle, ToolTipIcon.Warning, false);
        }

        public void ShowNotification(Exception exception, bool showSettingsOnClick)
        {
            var title = (exception as SecDetailedException)?.Title ?? SecStrings.LAB_RenteviaError;
            var text = (exception as SecDetailedException)?.MessageWithoutTitle ?? exception.Message;
            ShowNotification(title, text, ToolTipIcon.Error, showSettingsOnClick);
        }

        /// <summary>
        /// Drops the queued notifications with this title, e.g. an offline warning that no longer
        /// holds; one already shown stays.
        /// </summary>
        public void SuppressQueuedNotifications(string title)
        {
            lock (_lock)
            {
                var remaining = _queuedNotifications.Where(n => n.Title != title).ToList();
                _queuedNotifications.Clear();
                remaining.ForEach(_queuedNotifications.Enqueue);
            }
        }

        private void Enqueue(Notification notification)
        {
            lock (_lock)
            {
                _queuedNotifications.Enqueue(notification);
            }

            ShowNextNotification(false);
        }

        /// <summary>
        /// Shows the next queued notification unless one is still shown; closing or clicking the
        /// shown one makes room for the next.
        /// </summary>
        private void ShowNextNotification(bool shownOneClosed)
        {
            Notification next;
            lock (_lock)
            {
                if (shownOneClosed)
                {
                    _shownNotification = null;
                }

                if (_shownNotification != null || _queuedNotifications.Count == 0)
                {
                    return;
                }

                next = _shownNotification = _queuedNotifications.Dequeue();
            }

            _notifyIcon.ShowBalloonTip(10000, next.Title, next.Text, next.Icon);
        }

        private void OnBalloonTipClicked(object sender, EventArgs e)
        {
            Notification clicked;
            lock (_lock)
            {
                clicked = _shownNotification;
            }

            clicked?.OnClick?.Invoke();
            ShowNextNotification(true);
        }

        private void UpdateTooltip()
        {
            var text = "Rentevia";
            if (_connectionState != ConnectionState.Online)
            {
                text += " - " + SecStrings.LAB_OfflineMode;
            }

            // NotifyIcon.Text is limited to 63 characters.
            _notifyIcon.Text = text.Length > 63 ? text.Substring(0, 63) : text;
        }
    }
}
