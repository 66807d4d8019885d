namespace Rentevia.UI.Common
{
    /// <summary>
    /// What the tray icon shows: signed out, locked, mounting, mounted, no drive, exiting.
    /// </summary>
    public enum SecNotifyIconState
    {
        LoggedOut,
        Protected,
        Mounting,
        Mounted,
        NoDrive,
        Exiting
    }
}
