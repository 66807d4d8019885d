using System;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Rentevia.Core;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.Helpers;
using Path = Fenvivia.Common.IO.Path;
using TokenElevationType = Rentevia.FileSystem.Utils.NativeMethods.TokenElevationType;
using TokenInformationClass = Rentevia.FileSystem.Utils.NativeMethods.TokenInformationClass;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Factory that lets the compiler infer the three type arguments from the values passed.
    /// </summary>
    public static class TrippleKey
    {
        ///<summary>
        /// Method to create a new generic trople key. Works on .net 3 and in contrast to the .net 4 KeyValue pair this trople key also works with null value keys.
        /// </summary>
        public static TrippleKey<T1, T2, T3> Create<T1, T2, T3>(T1 Key1, T2 Key2, T3 Key3)
        {
            return new TrippleKey<T1, T2, T3>(Key1, Key2, Key3);
        }
    }

    ///<summary>
    /// A generic struct holding three elements to be used as a key.
    /// </summary>
    public struct TrippleKey<T1, T2, T3>
    {
        ///<summary>
        /// First element of the trople key.
        /// </summary>
        public readonly T1 Key1;

        ///<summary>
        /// Second element of the trople key.
        /// </summary>
        public readonly T2 Key2;

        ///<summary>
        /// Third element of the trople key.
        /// </summary>
        public readonly T3 Key3;

        public TrippleKey(T1 Key1, T2 Key2, T3 Key3)
        {
            this.Key1 = Key1;
            this.Key2 = Key2;
            this.Key3 = Key3;
        }
    }

    public static class Utils {
        /// <summary>
        /// Formats the LUID as hex high and low parts without padding. For example, HighPart 0 and
        /// LowPart 0x3E7 give "0:3E7".
        /// </summary>
        public static string ToHumanReadableString(this long luid)
        {
            return (luid >> 32).ToString("X") + ":" + (luid & 0xFFFFFFFF).ToString("X");
        }

        /// <summary>
        /// Sets the bits of mountFlags in currentValue and leaves the bits already set. For
        /// example, 0x10000000 joined with 0x00040000 gives 0x10040000.
        /// </summary>
        public static uint JoinMountFlag(this uint currentValue, Cbfs.MountFlags mountFlags) {
            currentValue |= (uint)mountFlags;
            return currentValue;
        }

        public static class AuthIdHelper
        {
            public static long GetCurrentUserAuthenticationId()
            {
                var authToken = GetCurrentUserToken();
                var authStats = GetTokenStatistics(authToken);
                return authStats.AuthenticationId.ToLong();
            }

            public static SecurityIdentifier GetCurrentUserSecurityIdentifier()
            {
                return WindowsIdentity.GetCurrent().User;
            }

            public static SecurityIdentifier GetUserSecurityIdentifier(IntPtr token)
            {
                using (var identity = new WindowsIdentity(token))
                {
                    return identity.User;
                }
            }

            /// <summary>The account name of the user, or null when it isn't known.</summary>
            public static string GetUserName(SecurityIdentifier securityIdentifier)
            {
                try
                {
                    return securityIdentifier?.Translate(typeof(NTAccount)).Value;
                }
                catch (IdentityNotMappedException)
                {
                    return securityIdentifier.Value;
                }
            }

            /// <summary>
            /// Reads the logon id of the token linked to the current one. For a split-token admin
            /// running unelevated, this is the other half of the pair.
            /// </summary>
            public static long GetElevatedUserAuthenticationId()
            {
                var authToken = GetCurrentUserToken();
                var elevatedAuthToken = GetLinkedToken(authToken);
                var elevatedAuthState = GetTokenStatistics(elevatedAuthToken);

                return elevatedAuthState.AuthenticationId.ToLong();
            }

            public static IntPtr GetCurrentUserToken()
            {
                return System.Security.Principal.WindowsIdentity.GetCurrent().Token;
            }

            /// <summary>
            /// Returns true for an administrator or a split-token admin, whether running elevated
            /// or not. Returns false before Vista, where there is no elevation type to query.
            /// </summary>
            public static bool HasElevatedUser()
            {
                if (EnvironmentUtils.BelowVista)
                {
                    return false;
                }

                var identity = System.Security.Principal.WindowsIdentity.GetCurrent();
                if (identity == null)
                {
                    throw new InvalidOperationException(ErrorMessages.UnableToGetPrincipal);
                }

                // check if logon user is administrator (elevated logon)
                var principal = new WindowsPrincipal(identity);
                // An administrator role member returns early, so the token elevation type is
                // queried only for other accounts.
                if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    return true;
                }

                // Query the elevation type of the token to find out whether the current user account is a split token admin account.
                var returnLength = (uint)Marshal.SizeOf(typeof(int));
                var tokenInfo = Marshal.AllocHGlobal((int)returnLength);
                try
                {
                    var currentToken = identity.Token;
                    var result = NativeMethods.GetTokenInformation(
                        currentToken,
                        TokenInformationClass.TokenElevationType,
                        tokenInfo,
                        returnLength,
                        out returnLength);
                    // A failed query throws rather than treating the account as non-elevated.
                    if (!result)
                    {
                        var e = Marshal.GetExceptionForHR(Marshal.GetHRForLastWin32Error());
                        throw new InvalidOperationException(ErrorMessages.UnableToGetPrincipal, e);
                    }

                    var elevationType = (TokenElevationType)Marshal.ReadInt32(tokenInfo);
                    switch (elevationType)
                    {
                        case TokenElevationType.TokenElevationTypeDefault:
                            // TokenElevationTypeDefault  Token does not have a linked token (UAC disabled or non split token admin account) 
                            return false;

                        case TokenElevationType.TokenElevationTypeFull:
                            // TokenElevationTypeFull  Token is an elevated token. (split token admin account when running elevated)  
                            return true;

                        // A limited token still counts, because the account behind it is an admin
                        // that can elevate.
                        case TokenElevationType.TokenElevationTypeLimited:
                            // Token is a limited token. (split token admin account when running unelevated)
                            return true;

                        // Any unknown elevation type is treated as not elevated.
                        default:
                            return false;
                    }
                }
                finally
                {
                    if (tokenInfo != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(tokenInfo);
                    }
                }
            }

            public static IntPtr GetLinkedToken(IntPtr token)
            {
                // check input size
                uint tokenLinkedTokenSize = 0;
                // This first call only asks for the needed buffer size. Its result is ignored,
                // since it fails when passed no buffer.
                NativeMethods.GetTokenInformation(token, TokenInformationClass.TokenLinkedToken, IntPtr.Zero, tokenLinkedTokenSize, out tokenLinkedTokenSize);
                var ptr = Marshal.AllocHGlobal((int)tokenLinkedTokenSize);
                try
                {
                    var ret = NativeMethods.GetTokenInformation(token, TokenInformationClass.TokenLinkedToken, ptr, tokenLinkedTokenSize, out tokenLinkedTokenSize);

                    // Only the second call with the sized buffer is checked. Its failure throws
                    // Win32Exception carrying the last Win32 error.
                    if (!ret)
                    {
                        throw new System.ComponentModel.Win32Exception();
                    }

                    var linkedToken = (NativeMethods.TokenLinkedToken)Marshal.PtrToStructure(ptr, typeof(NativeMethods.TokenLinkedToken));
                    return linkedToken.LinkedToken;
                }
                finally
                {
                    // The buffer is always freed, even after a throw. The linked token handle
                    // returned was copied out of it before the free.
                    Marshal.FreeHGlobal(ptr);
                }
            }

            public static NativeMethods.TokenStatistics GetTokenStatistics(IntPtr token)
            {
                uint tokenStatisticsSize = 0;
                // This is the same two-call pattern as GetLinkedToken: the first call sizes the
                // buffer and its result is not checked.
                NativeMethods.GetTokenInformation(token, TokenInformationClass.TokenStatistics, IntPtr.Zero, tokenStatisticsSize, out tokenStatisticsSize);
                var ptr = Marshal.AllocHGlobal((int)tokenStatisticsSize);
                try
                {
                    var ret = NativeMethods.GetTokenInformation(token, TokenInformationClass.TokenStatistics, ptr, tokenStatisticsSize, out tokenStatisticsSize);

                    if (!ret)
                    {
                        throw new System.ComponentModel.Win32Exception();
                    }

                    // The structure is copied out of the native buffer, so the returned value
                    // stays valid after the buffer is freed in finally.
                    return (NativeMethods.TokenStatistics)Marshal.PtrToStructure(ptr, typeof(NativeMethods.TokenStatistics));
                }
                finally
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
        }

        public static class Cbfs
        {
            /// <summary>
            /// Maps each drive type to its StorageCharacteristics value as an int. A drive type
            /// that has no entry here cannot be looked up.
            /// </summary>
            public static Dictionary<CombinedDriveType, int> StorageTypeCharacteristics = new Dictionary<CombinedDriveType, int>()
            {
                { CombinedDriveType.Fixed, (int)StorageCharacteristics.CBFS_STORAGE_DEFAULT },
                { CombinedDriveType.Network, (int)StorageCharacteristics.CBFS_STORAGE_DEFAULT },
                { CombinedDriveType.Removable, (int)StorageCharacteristics.CBFS_REMOVABLE_MEDIA }
            };

            /// <summary>
            /// Throws KeyNotFoundException for a drive type missing from
            /// StorageTypeCharacteristics. Every value other than removable media is reported as
            /// FILE_DEVICE_SECURE_OPEN.
            /// </summary>
            public static string GetHumanReadableStorageCharacteristics(CombinedDriveType type)
            {
                var storageCharacteristics = (StorageCharacteristics)StorageTypeCharacteristics[type];
                if (storageCharacteristics == StorageCharacteristics.CBFS_REMOVABLE_MEDIA)
                {
                    return "FILE_REMOVABLE_MEDIA";
                }

                return "FILE_DEVICE_SECURE_OPEN";
            }

            /// <summary>
            /// Returns an OR of MountFlags bits. Storage types other than Network and Fixed add no
            /// flag of their own, so a removable disk gets at most STGMP_LOCAL.
            /// </summary>
            public static MountFlags CalcValidMountPointFlags(CombinedDriveType storageType, bool mountGlobal, bool useRecycleBin)
            {
                uint mountFlags = 0;

                // STGMP_LOCAL is a undocumented flag that we discovered based on experimental researches.
                // It automaticly copies created symlinks to the Local drive list.
                // Apparently it only works then the user is not elevated.
                if (!mountGlobal)
                {
                    mountFlags = mountFlags.JoinMountFlag(MountFlags.STGMP_LOCAL);
                }

                switch (storageType)
                {
                    case CombinedDriveType.Network:
                        mountFlags = mountFlags.JoinMountFlag(MountFlags.STGMP_NETWORK);
                        break;

                    case CombinedDriveType.Fixed:
                        // STGMP_MOUNT_MANAGER is added only when the storage type is Fixed, the
                        // recycle bin is wanted and the mount is global. All three must hold.
                        if (useRecycleBin)
                        {
                            if (mountGlobal)
                            {
                                // mounting with STGMP_MOUNT_MANAGER and within a impersonated context crashes explorer if it mounts on a already used mountpoint.
                                // mountpoints are driveletters and therefore invalidate this option for network and removable disks.
                                mountFlags = mountFlags.JoinMountFlag(MountFlags.STGMP_MOUNT_MANAGER);
                            }
                        }
                        break;
                }

                return (MountFlags)mountFlags;
            }

            /// <summary>
            /// The mounting point of the drive letter; a network mount carries the label as its
            /// share name ("X:;;label").
            /// </summary>
            public static string GetMountPoint(char driveLetter, MountFlags mountFlags, string label)
            {
                var mountPoint = driveLetter + ":";
                return mountFlags.HasFlag(MountFlags.STGMP_NETWORK) ? mountPoint + ";;" + label : mountPoint;
            }

            /// <summary>
            /// Each set flag adds one name, in a fixed order, separated by single spaces. Flags of
            /// 0 give an empty string.
            /// </summary>
            public static string GetHumanReadableMountPoints(uint mountFlags)
            {
                var mountPoints = new StringBuilder();
                if ((mountFlags & (uint)MountFlags.STGMP_MOUNT_MANAGER) == (uint)MountFlags.STGMP_MOUNT_MANAGER)
                {
                    mountPoints.Append("DRIVE_MOUNT_POINT_RECYCLE_BIN ");
                }
                if ((mountFlags & (uint)MountFlags.STGMP_NETWORK) == (uint)MountFlags.STGMP_NETWORK)
                {
                    mountPoints.Append("DRIVE_MOUNT_POINT_NETWORK ");
                }
                if ((mountFlags & (uint)MountFlags.STGMP_SIMPLE) == (uint)MountFlags.STGMP_SIMPLE)
                {
                    mountPoints.Append("DRIVE_MOUNT_POINT ");
                }
                if ((mountFlags & (uint)MountFlags.STGMP_LOCAL) == (uint)MountFlags.STGMP_LOCAL)
                {
                    mountPoints.Append("DRIVE_MOUNT_POINT_ELEVATED ");
                }
                return mountPoints.ToString().Trim();
            }

            public enum StorageCharacteristics
            {
                /// <summary>
                /// Default storage characteristics (FILE_DEVICE_SECURE_OPEN)
                /// </summary>
                CBFS_STORAGE_DEFAULT = 0x00000000,

                /// <summary>
                /// Indicates that the physical file system device can be removed (FILE_REMOVABLE_MEDIA)
                /// </summary>
                CBFS_REMOVABLE_MEDIA = 0x00000010
            }

            public enum MountFlags
            {
                /// <summary>
                /// This flag is to mount simply at the specified mount point 
                /// </summary>
                STGMP_SIMPLE = 0x00010000,

                /// <summary>
                /// Uses the MOUNTMGR interface to mount the file system as a drive 
                /// letter shared at the system level.
                /// This flag is only valid on Windows XP and up.
                /// If the order in which the drives appear in the drive list is relevant for the user
                /// STGMP_MOUNT_MANAGER also has to be specified to mount the drive symlink in the
                /// shell folder containing the removable devices together with the other driveletters.
                /// (Only for Windows Vista and 7)
                /// </summary>
                STGMP_MOUNT_MANAGER = 0x00020000,

                /// <summary>
                /// Uses the WNet interface to create a symlink to the file system.
                /// This flag is only valid on Windows Vista and up, does not work on removable devices.
                /// </summary>
                STGMP_NETWORK = 0x00040000,

                /* STGMP_LOCAL is a undocumented flag that we discovered based on experimental researches.
                    * It automaticly copies created symlinks to the Local drive list.
                    * Apparently it only works then the user is not elevated. */
                STGMP_LOCAL = 0x10000000
            }

            /// <summary>
            /// What changed on the drive, as the driver is told of it.
            /// </summary>
            public enum CBNotifyFileAction
            {
                CBFS_NOTIFY_FLAG_ADDED = 1,
                CBFS_NOTIFY_FLAG_REMOVED = 2,
                CBFS_NOTIFY_FLAG_MODIFIED = 3,
                CBFS_NOTIFY_FLAG_RENAMED_FILE_NAME = 4,
                CBFS_NOTIFY_FLAG_RENAMED_DIR_NAME = 5,
                CBFS_NOTIFY_FLAG_METADATA_MODIFIED = 6,
                CBFS_NOTIFY_FLAG_MODIFIED_NOT_INVALIDATE = 7
            }
        }

        public static class HeaderCopyHelper
        {
            /// <summary>
            /// holds the path of the file to be copied to the a new storage medium 
            /// </summary>
            private static string prependedFilePath = null;

            /// <summary>
            /// the header of the file to be copied to the a new storage medium  
            /// </summary>
            private static IHeader prependedFileHeader = null;

            /// <summary>
            /// similar to windowsSystemFlaggedDeleteDiscriminator
            /// </summary>
            private readonly static string[] windowsNonSystemFlaggedDeleteDiscriminator = {
                @"Name:[$]R.*Attributes:22232",
            };

            /// <summary>
            /// Windows is allways triggering movement of the original file to the recycle bin.
            /// These are the regular expressions of the hidden system files shell triggers to backup the original file.
            /// </summary>
            private readonly static string[] windowsSystemFlaggedDeleteDiscriminator = { 
                @"Name:[$]?R.* Attributes:33333",
                @"Name:[$]R.* Attributes:22222",
                @"Name:[$]R.* Attributes:22232",
                @"Name:[$]RECYCLE\.BIN",
                @"Name:[$]Recycle\.Bin",
                @"Name:[$]R420CY1\.ERD",
                @"Name:[$]RECYCLE[.]BIN",
                @"Name:[$]R420CY1[.]EST",
                @"Name:[$]R420CY1[.]ERD",
                @"Name:[$]R2RCY1~1\.ERD",
                @"Name:[$]R2RCY1~1\.EST",
                @"Name:[$]INVESTIGATE",
                @"Name:[$]R4RBF9W\.ERD",
            };

            /// <summary>
            /// similar to windowsSystemFlaggedDeleteDiscriminator 
            /// </summary>
            private readonly static string[] windowsSystemFlaggedRenameDiscriminator = { 
                @"Name:[$]R.*-.*",
                @"Name:[$]R20HARD.func",
                @"Name:[$]R20SOFT.func",
                @"Name:[$]R20MEDIUM.func",
                @"Name:[$]R20NOHARD.func",
                @"Name:[$]R20MISSING.func",
            };

            /// <summary>
            /// similar to windowsSystemFlaggedDeleteDiscriminator 
            /// </summary>
            private readonly static string[] windowsSystemFlaggedExmplorerDiscriminatorCut = { 
                @"Name:\\\$RECYCLE.BIN\\.*" 
            };

            /// <summary>
            /// similar to windowsNonSystemFlaggedDeleteDiscriminator
            /// </summary>
            private readonly static string[] windowsNonSystemFlaggedExmplorerDiscriminatorCut = { 
                @"Name:.+~rf.+=",
                @"Name:\\.sb\\tourSetSeamlessContentFirstRunTourStates" 
            };

            /// <summary>
            /// This method caches the file header for a following move or rename operation.
            /// </summary>
            /// <param name="virtualPath"></param>
            /// <param name="header"></param>
            public static void SetHeader(string virtualPath, IHeader header)
            {
                string fileName = Path.GetFileName(virtualPath);

                // A header is cached if the file name matches any of the rename, delete, cut or
                // catch-all pattern groups below. The results are OR-ed, so one match is enough.
                bool isCutDownload = GenerateFileNameRegexes(windowsSystemFlaggedRenameDiscriminator, @"\\").Any(discriminator => Regex.IsMatch(fileName, discriminator, RegexOptions.IgnoreCase));
                isCutDownload |= GenerateFileNameRegexes(windowsNonSystemFlaggedDeleteDiscriminator, @"\\").Any(discriminator => Regex.IsMatch(fileName, discriminator, RegexOptions.IgnoreCase));

                // The ".*=" entry is used as given, without the "Name:" prefix, so any file name
                // containing "=" matches it.
                var allVirtualFileDiscriminator = new List<string>() { @".*=" }
                    .Concat(GenerateFileNameRegexes(windowsSystemFlaggedDeleteDiscriminator, @"\\"));
                isCutDownload |= allVirtualFileDiscriminator.Any(discriminator => Regex.IsMatch(fileName, discriminator, RegexOptions.IgnoreCase));

                isCutDownload |= GenerateFileNameRegexes(windowsSystemFlaggedExmplorerDiscriminatorCut, @"\\").Any(discriminator => Regex.IsMatch(fileName, discriminator, RegexOptions.IgnoreCase));
                isCutDownload |= GenerateFileNameRegexes(windowsNonSystemFlaggedExmplorerDiscriminatorCut, @"\\").Any(discriminator => Regex.IsMatch(fileName, discriminator, RegexOptions.IgnoreCase));

                // A name that matches nothing leaves any earlier cached header and path untouched.
                // A match overwrites both, so only the last cached file is remembered.
                if (isCutDownload)
                {
                    prependedFileHeader = header;
                    // Only the directory is stored. GetHeader matches on directory, not on the
                    // full file name, because the target name differs from the source.
                    prependedFilePath = Path.GetDirectoryName(virtualPath);
                }
            }

            /// <summary>
            /// This method returns the cached header only there is an windows explorer like cut and paste operation ongoing.
            /// </summary>
            public static IHeader GetHeader(callback.CBFSConnect.Cbfs sender, string virtualPath)
            {
                IHeader header = null;

                // The cached header is handed out only when the path lies in the same directory
                // that SetHeader recorded; a file in any other directory gets null and leaves the
                // cache as it is.
                if ((prependedFileHeader != null) && (prependedFilePath == Path.GetDirectoryName(virtualPath)))
                {
                    string originatorExecutable = null;
                    string fileName = Path.GetFileName(virtualPath);

                    // explorer
                    var deleteSelfBackupDiscriminator = new List<string>() {}
                        .Concat(GenerateFileNameRegexes(windowsSystemFlaggedRenameDiscriminator, @"\\\\"));

                    // Each check below runs only while header is still null, so the first matching
                    // tool wins. The originator process is looked up only after a name pattern has
                    // matched.
                    if ((header == null) && deleteSelfBackupDiscriminator.Any(discriminator => Regex.IsMatch(fileName, discriminator, RegexOptions.IgnoreCase)))
                    {
                        originatorExecutable = Path.GetFileName(sender.GetOriginatorProcessName());
                        // The process name is lower-cased before the compare, so "EXPLORER.EXE"
                        // matches as well.
                        if (new string[] { @"explorer.exe" }.Any(m => originatorExecutable.ToLower() == m))
                        {
                            header = prependedFileHeader;
                        }
                    }

                    // search
                    var deleteSelfBackupDiscriminatorEverything = new List<string>() { @"\\xx"}
                        .Concat(GenerateFileNameRegexes(windowsNonSystemFlaggedDeleteDiscriminator, @"\\\\"));

                    if ((header == null) && deleteSelfBackupDiscriminatorEverything.Any(discriminator => Regex.IsMatch(fileName, discriminator, RegexOptions.IgnoreCase)))
                    {
                        originatorExecutable = Path.GetFileName(sender.GetOriginatorProcessName());
                        if (new string[] { @"everything.exe" }.Any(m => originatorExecutable.ToLower() == m))
                        {
                            header = prependedFileHeader;
                        }
                    }

                    // office
                    var allVirtualFileDiscriminator = new List<string>() { @".*=" }
                        .Concat(GenerateFileNameRegexes(windowsSystemFlaggedDeleteDiscriminator, @"\\\\"));

                    if (header == null && allVirtualFileDiscriminator.Any(m => Regex.IsMatch(fileName, m, RegexOptions.IgnoreCase)))
                    {
                        originatorExecutable = Path.GetFileName(sender.GetOriginatorProcessName());
                        if (new string[] { @"excel.exe" }.Any(m => originatorExecutable.ToLower() == m))
                        {
                            header = prependedFileHeader;
                        }
                    }

                    // office
                    var renameDiscriminator = new List<string>() {}
                        .Concat(GenerateFileNameRegexes(windowsSystemFlaggedRenameDiscriminator, @"\\\\"));

                    if (header == null && renameDiscriminator.Any(m => Regex.IsMatch(fileName, m, RegexOptions.IgnoreCase)))
                    {
                        originatorExecutable = Path.GetFileName(sender.GetOriginatorProcessName());
                        if (new string[] { @"winword.exe" }.Any(m => originatorExecutable.ToLower() == m))
                        {
                            header = prependedFileHeader;
                        }
                    }

                    // office
                    var cutDiscriminator = new List<string>() {}
                        .Concat(GenerateFileNameRegexes(windowsNonSystemFlaggedExmplorerDiscriminatorCut, @"\\"));

                    if (header == null && cutDiscriminator.Any(m => Regex.IsMatch(fileName, m, RegexOptions.IgnoreCase)))
                    {
                        originatorExecutable = Path.GetFileName(sender.GetOriginatorProcessName());
                        if (new string[] { @"powerpnt.exe" }.Any(m => originatorExecutable.ToLower() == m))
                        {
                            header = prependedFileHeader;
                        }
                    }
                }

                // the cut and paste operation is now over - clear the cache
                if (header != null)
                {
                    prependedFilePath = null;
                    prependedFileHeader = null;
                }

                return header;
            }

            /// <summary>
            /// This method builds the file name regular expressions from the given patterns.
            /// </summary>
            private static string[] GenerateFileNameRegexes(string[] regexes, string slash)
            {
                // Each pattern gets "Name:" plus the given slash text in front. For example, with
                // slash @"\\" and pattern "abc" the result is "Name:\\abc", whose "\\" matches one
                // literal backslash.
                return regexes
                    .Select(m => @"Name:" + slash + m)
                    .ToArray();
            }
        }
            /// <summary>
        /// The advapi32 calls that read a user's logon session (LUID), linked token and elevation.
        /// </summary>
        public static class NativeMethods
        {
            public enum TokenInformationClass
            {
                TokenStatistics = 10,
                TokenElevationType = 18,
                TokenLinkedToken = 19
            }

            public enum TokenElevationType
            {
                TokenElevationTypeDefault = 1,
                TokenElevationTypeFull = 2,
                TokenElevationTypeLimited = 3
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct Luid
            {
                public uint LowPart;
                public int HighPart;

                public long ToLong() => ((long)HighPart << 32) | LowPart;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct TokenLinkedToken
            {
                public IntPtr LinkedToken;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct TokenStatistics
            {
                public Luid TokenId;
                public Luid AuthenticationId;
                public long ExpirationTime;
                public int TokenType;
                public int ImpersonationLevel;
                public uint DynamicCharged;
                public uint DynamicAvailable;
                public uint GroupCount;
                public uint PrivilegeCount;
                public Luid ModifiedId;
            }

            [DllImport("advapi32.dll", SetLastError = true)]
            public static extern bool GetTokenInformation(IntPtr tokenHandle, TokenInformationClass tokenInformationClass, IntPtr tokenInformation, uint tokenInformationLength, out uint returnLength);
        }

        private static class ErrorMessages
        {
            public const string UnableToGetPrincipal = "Unable to get the principal of the current user.";
        }
    }
}
