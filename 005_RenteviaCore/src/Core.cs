/*
 * Declares two enums, ResetType and MountState, each defaulting to its first member when unset.
 */
using Rentevia.Core.Domain.Json;
using Rentevia.Core.Encryption.Keys;
using Rentevia.Core.KeyServer;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Core.UserManagement.Domain.Json;
using Fenvivia.Common.Analytics;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Logging;
using Rentevia.Core.Encryption;

namespace Rentevia.Core
{
    /// <summary>
    /// Three levels, with ResetSession as the default value.
    /// </summary>
    public enum ResetType
    {
        ResetSession,
        ResetUser,
        Reset
    }

    public enum MountState
    {
        /// <summary>
        /// Mounting and Unmounting sit between the two settled states, Mounted and Unmounted.
        /// </summary>
        Mounted,
        Mounting,
        Unmounted,
        Unmounting
    }
}
