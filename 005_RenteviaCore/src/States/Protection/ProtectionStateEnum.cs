using Fenvivia.Common;

namespace Rentevia.Core.States.Protection
{
    /// <summary>
    ///     This state has three common status: Initial, Protected, Released.
    ///     Initial: This is used in the starting-point (mostly signup and sync on a new device).
    ///     Protected: When a new passcode, passphrase or biometrics has been set.
    ///     Released: When it has been revealed.
    /// </summary>
    public enum ProtectionState
    {
        /// <summary>
        /// Starting point before any protection has been set.
        /// </summary>
        Initial,
        /// <summary>
        /// Protection is set and currently locked.
        /// </summary>
        Protected,
        /// <summary>
        /// Protection has been unlocked for this session.
        /// </summary>
        Released
    }
}
