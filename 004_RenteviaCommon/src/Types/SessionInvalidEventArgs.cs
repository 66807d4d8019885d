using System;

namespace Rentevia.Common.Types
{
    /// <summary>
    /// Why a session ended: the user must sign in again, must upgrade, or was deleted.
    /// </summary>
    public class SessionInvalidEventArgs : EventArgs
    {
        public SessionInvalidEventArgs(bool relogin, bool upgrade, bool userDeleted)
        {
            Relogin = relogin;
            Upgrade = upgrade;
            UserDeleted = userDeleted;
        }

        public bool Relogin { get; }

        public bool Upgrade { get; }

        public bool UserDeleted { get; }
    }
}
