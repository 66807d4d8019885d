/*
 * Log categories, each a distinct bit of an int from bit 0 (Core) to bit 22 (Server), so masks can
 * select any subset.
 */
using System;

namespace Fenvivia.Common.Logging
{
    [Flags]
    public enum LogTag
    {
        Core = 1 << 0,
        RefreshUser = 1 << 1,
        Settings = 1 << 2,
        Volume = 1 << 3,
        FileSystem = 1 << 4,
        VolumeWatcher = 1 << 5,
        Network = 1 << 6,
        UI = 1 << 7,
        Cache = 1 << 8,
        Navigation = 1 << 9,
        CLI = 1 << 10,
        AppInfo = 1 << 11,
        Analytics = 1 << 12,
        MobileLocation = 1 << 13,
        PublicLink = 1 << 14,
        Activity = 1 << 15,
        Pipe = 1 << 16,
        Browser = 1 << 17,
        Protection = 1 << 18,
        RX = 1 << 19,
        Channel = 1 << 20,
        IO = 1 << 21,
        Server = 1 << 22,
        /// <summary>
        /// All ORs all 23 tags into 2^23 − 1 = 0x7F_FFFF, so a new tag has to be added here as well
        /// or All will not include it. Only bits 23 to 30 are free before 1 &lt;&lt; 31 turns the
        /// int negative.
        /// </summary>
        All = Core | RefreshUser | Settings | Volume | FileSystem | VolumeWatcher | Network | UI | Cache | Navigation | CLI | AppInfo | Analytics | MobileLocation | PublicLink | Activity | Pipe | Browser | Protection | RX | Channel | IO | Server
    }
}
