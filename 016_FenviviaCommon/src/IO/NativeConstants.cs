/*
 * UInt32 constants in the Windows API's naming: access-right bits and masks, system error codes,
 * share modes, file attribute bits and change-notification codes. The class holds no state or
 * methods; every member is a compile-time const, so its value is copied into each calling assembly
 * at build time, and changing one here needs those callers rebuilt. The composite rights are built
 * from the single bits with |, and several equal FileSystemRights or FileShare members exactly, so
 * a value can be cast from one form to the other. The error codes are unsigned, which matters when
 * a signed error value is compared with them.
 */
using System;

namespace Fenvivia.Common.IO
{
    public static class NativeConstants
    {
        /// <summary>
        /// ACCESS_SYSTEM_SECURITY is bit 24 and equals FileSystemRights.SystemSecurity;
        /// STANDARD_RIGHTS_ALL (0x001F_0000) and FILE_ALL_ACCESS do not include it.
        /// </summary>
        public const UInt32 ACCESS_SYSTEM_SECURITY = 0x0100_0000;
        /// <summary>
        /// DELETE, READ_CONTROL, WRITE_DAC and WRITE_OWNER are bits 16 to 19: 0x1_0000 | 0x2_0000 |
        /// 0x4_0000 | 0x8_0000 = 0xF_0000, which is exactly STANDARD_RIGHTS_REQUIRED. They equal
        /// FileSystemRights.Delete, ReadPermissions, ChangePermissions and TakeOwnership.
        /// </summary>
        public const UInt32 DELETE = 0x0001_0000;
        public const UInt32 READ_CONTROL = 0x0002_0000;
        public const UInt32 WRITE_DAC = 0x0004_0000;
        public const UInt32 WRITE_OWNER = 0x0008_0000;
        /// <summary>
        /// SYNCHRONIZE is bit 20, and every FILE_GENERIC_* mask and FILE_ALL_ACCESS includes it, so
        /// the matching FileSystemRights composites also carry 0x10_0000.
        /// </summary>
        public const UInt32 SYNCHRONIZE = 0x0010_0000;
        public const UInt32 STANDARD_RIGHTS_REQUIRED = 0x000F_0000;
        /// <summary>
        /// The read, write and execute standard-rights aliases all resolve to READ_CONTROL
        /// (0x2_0000), so at run time they cannot be told apart, and each generic mask below gets
        /// that same bit from them.
        /// </summary>
        public const UInt32 STANDARD_RIGHTS_READ = (READ_CONTROL);
        public const UInt32 STANDARD_RIGHTS_WRITE = (READ_CONTROL);
        public const UInt32 STANDARD_RIGHTS_EXECUTE = (READ_CONTROL);
        /// <summary>
        /// STANDARD_RIGHTS_ALL is STANDARD_RIGHTS_REQUIRED | SYNCHRONIZE: 0xF_0000 | 0x10_0000 =
        /// 0x1F_0000.
        /// </summary>
        public const UInt32 STANDARD_RIGHTS_ALL = 0x001F_0000;
        /// <summary>
        /// The low 16 bits hold the specific rights, and every FILE_* right below fits inside them.
        /// For example, FILE_ALL_ACCESS 0x1F_01FF &amp; 0xFFFF = 0x01FF, which removes the standard
        /// and system bits.
        /// </summary>
        public const UInt32 SPECIFIC_RIGHTS_ALL = 0x0000_FFFF;
        /// <summary>
        /// From here the error codes ascend in declaration order up to ERROR_INVALID_ADDRESS,
        /// except ERROR_INVALID_FILE_ATTRIBUTES. They are written in hex, so a decimal code taken
        /// from a message has to be converted first; for example 0x20 is 32.
        /// </summary>
        public const UInt32 ERROR_INVALID_FUNCTION = 0x0000_0001; // dderror

        /// <summary>
        /// This code is written in decimal, but 2 and 0x0000_0002 are the same value. It is
        /// distinct from ERROR_PATH_NOT_FOUND (3), so a test against one does not match the other.
        /// </summary>
        public const UInt32 ERROR_FILE_NOT_FOUND = 2;

        public const UInt32 ERROR_PATH_NOT_FOUND = 0x0000_0003; // dderror

        public const UInt32 ERROR_TOO_MANY_OPEN_FILES = 0x0000_0004;
        /// <summary>
        /// ERROR_ACCESS_DENIED is 5. ERROR_NETWORK_ACCESS_DENIED (0x41 = 65) and
        /// ERROR_CLOUD_FILE_ACCESS_DENIED (0x18B = 395) are separate values that a comparison with
        /// 5 does not catch.
        /// </summary>
        public const UInt32 ERROR_ACCESS_DENIED = 0x0000_0005;
        public const UInt32 ERROR_INVALID_HANDLE = 0x0000_0006;
        public const UInt32 ERROR_ARENA_TRASHED = 0x0000_0007;
        /// <summary>
        /// ERROR_NOT_ENOUGH_MEMORY (8) and ERROR_OUTOFMEMORY (0xE = 14) are different codes, so
        /// matching either one takes two comparisons.
        /// </summary>
        public const UInt32 ERROR_NOT_ENOUGH_MEMORY = 0x0000_0008; // dderror
        public const UInt32 ERROR_INVALID_BLOCK = 0x0000_0009;
        public const UInt32 ERROR_BAD_ENVIRONMENT = 0x0000_000A;
        public const UInt32 ERROR_BAD_FORMAT = 0x0000_000B;
        public const UInt32 ERROR_INVALID_ACCESS = 0x0000_000C;
        public const UInt32 ERROR_INVALID_DATA = 0x0000_000D;
        public const UInt32 ERROR_OUTOFMEMORY = 0x0000_000E;
        public const UInt32 ERROR_INVALID_DRIVE = 0x0000_000F;
        public const UInt32 ERROR_CURRENT_DIRECTORY = 0x0000_0010;
        public const UInt32 ERROR_NOT_SAME_DEVICE = 0x0000_0011;
        /// <summary>
        /// ERROR_NO_MORE_FILES is 0x12 = 18, and ERROR_NO_MORE_ITEMS further down is 0x103 = 259;
        /// the two are not interchangeable in a comparison.
        /// </summary>
        public const UInt32 ERROR_NO_MORE_FILES = 0x0000_0012;
        public const UInt32 ERROR_WRITE_PROTECT = 0x0000_0013;
        public const UInt32 ERROR_BAD_UNIT = 0x0000_0014;
        public const UInt32 ERROR_NOT_READY = 0x0000_0015;
        public const UInt32 ERROR_BAD_COMMAND = 0x0000_0016;
        public const UInt32 ERROR_CRC = 0x0000_0017;
        public const UInt32 ERROR_BAD_LENGTH = 0x0000_0018;
        public const UInt32 ERROR_SEEK = 0x0000_0019;
        public const UInt32 ERROR_NOT_DOS_DISK = 0x0000_001A;
        public const UInt32 ERROR_SECTOR_NOT_FOUND = 0x0000_001B;
        public const UInt32 ERROR_OUT_OF_PAPER = 0x0000_001C;
        public const UInt32 ERROR_WRITE_FAULT = 0x0000_001D;
        public const UInt32 ERROR_READ_FAULT = 0x0000_001E;
        public const UInt32 ERROR_GEN_FAILURE = 0x0000_001F;
        /// <summary>
        /// ERROR_SHARING_VIOLATION is 0x20 = 32 and ERROR_LOCK_VIOLATION is 0x21 = 33. They are
        /// distinct from each other and from ERROR_ACCESS_DENIED (5), so sharing conflicts can be
        /// told apart from access failures by value alone.
        /// </summary>
        public const UInt32 ERROR_SHARING_VIOLATION = 0x0000_0020;
        public const UInt32 ERROR_LOCK_VIOLATION = 0x0000_0021;
        public const UInt32 ERROR_WRONG_DISK = 0x0000_0022;
        public const UInt32 ERROR_SHARING_BUFFER_EXCEEDED = 0x0000_0024;

        public const UInt32 ERROR_HANDLE_EOF = 0x0000_0026;
        /// <summary>
        /// ERROR_HANDLE_DISK_FULL (0x27 = 39) and ERROR_DISK_FULL (0x70 = 112) are separate
        /// full-disk codes, so matching either one takes two comparisons.
        /// </summary>
        public const UInt32 ERROR_HANDLE_DISK_FULL = 0x0000_0027;
        public const UInt32 ERROR_NOT_SUPPORTED = 0x0000_0032;
        public const UInt32 ERROR_REM_NOT_LIST = 0x0000_0033;
        public const UInt32 ERROR_DUP_NAME = 0x0000_0034;
        /// <summary>
        /// In decimal: ERROR_BAD_NETPATH is 53, ERROR_NETNAME_DELETED (0x40) is 64 and
        /// ERROR_BAD_NET_NAME (0x43) is 67.
        /// </summary>
        public const UInt32 ERROR_BAD_NETPATH = 0x0000_0035;
        public const UInt32 ERROR_NETWORK_BUSY = 0x0000_0036;
        public const UInt32 ERROR_DEV_NOT_EXIST = 0x0000_0037;
        public const UInt32 ERROR_TOO_MANY_CMDS = 0x0000_0038;
        public const UInt32 ERROR_ADAP_HDW_ERR = 0x0000_0039;
        public const UInt32 ERROR_BAD_NET_RESP = 0x0000_003A;
        public const UInt32 ERROR_UNEXP_NET_ERR = 0x0000_003B;
        public const UInt32 ERROR_BAD_REM_ADAP = 0x0000_003C;
        public const UInt32 ERROR_PRINTQ_FULL = 0x0000_003D;
        public const UInt32 ERROR_NO_SPOOL_SPACE = 0x0000_003E;
        public const UInt32 ERROR_PRINT_CANCELLED = 0x0000_003F;
        public const UInt32 ERROR_NETNAME_DELETED = 0x0000_0040;
        public const UInt32 ERROR_NETWORK_ACCESS_DENIED = 0x0000_0041;
        public const UInt32 ERROR_BAD_DEV_TYPE = 0x0000_0042;
        public const UInt32 ERROR_BAD_NET_NAME = 0x0000_0043;
        public const UInt32 ERROR_TOO_MANY_NAMES = 0x0000_0044;
        public const UInt32 ERROR_TOO_MANY_SESS = 0x0000_0045;
        public const UInt32 ERROR_SHARING_PAUSED = 0x0000_0046;
        public const UInt32 ERROR_REQ_NOT_ACCEP = 0x0000_0047;
        public const UInt32 ERROR_REDIR_PAUSED = 0x0000_0048;
        /// <summary>
        /// ERROR_FILE_EXISTS is 0x50 = 80 and ERROR_ALREADY_EXISTS is 0xB7 = 183; both name an
        /// existing target, so an "already exists" test has to compare against both.
        /// </summary>
        public const UInt32 ERROR_FILE_EXISTS = 0x0000_0050;
        public const UInt32 ERROR_CANNOT_MAKE = 0x0000_0052;
        public const UInt32 ERROR_FAIL_I24 = 0x0000_0053;
        public const UInt32 ERROR_OUT_OF_STRUCTURES = 0x0000_0054;
        public const UInt32 ERROR_ALREADY_ASSIGNED = 0x0000_0055;
        public const UInt32 ERROR_INVALID_PASSWORD = 0x0000_0056;
        /// <summary>
        /// ERROR_INVALID_PARAMETER is 0x57 = 87.
        /// </summary>
        public const UInt32 ERROR_INVALID_PARAMETER = 0x0000_0057;
        public const UInt32 ERROR_NET_WRITE_FAULT = 0x0000_0058;
        public const UInt32 ERROR_NO_PROC_SLOTS = 0x0000_0059;
        public const UInt32 ERROR_TOO_MANY_SEMAPHORES = 0x0000_0064;
        public const UInt32 ERROR_EXCL_SEM_ALREADY_OWNED = 0x0000_0065;
        public const UInt32 ERROR_SEM_IS_SET = 0x0000_0066;
        public const UInt32 ERROR_TOO_MANY_SEM_REQUESTS = 0x0000_0067;
        public const UInt32 ERROR_INVALID_AT_INTERRUPT_TIME = 0x0000_0068;
        public const UInt32 ERROR_SEM_OWNER_DIED = 0x0000_0069;
        public const UInt32 ERROR_SEM_USER_LIMIT = 0x0000_006A;
        public const UInt32 ERROR_DISK_CHANGE = 0x0000_006B;
        public const UInt32 ERROR_DRIVE_LOCKED = 0x0000_006C;
        public const UInt32 ERROR_BROKEN_PIPE = 0x0000_006D;
        public const UInt32 ERROR_OPEN_FAILED = 0x0000_006E;
        public const UInt32 ERROR_BUFFER_OVERFLOW = 0x0000_006F;
        public const UInt32 ERROR_DISK_FULL = 0x0000_0070;
        public const UInt32 ERROR_NO_MORE_SEARCH_HANDLES = 0x0000_0071;
        public const UInt32 ERROR_INVALID_TARGET_HANDLE = 0x0000_0072;
        public const UInt32 ERROR_INVALID_CATEGORY = 0x0000_0075;
        public const UInt32 ERROR_INVALID_VERIFY_SWITCH = 0x0000_0076;
        public const UInt32 ERROR_BAD_DRIVER_LEVEL = 0x0000_0077;
        public const UInt32 ERROR_CALL_NOT_IMPLEMENTED = 0x0000_0078;
        public const UInt32 ERROR_SEM_TIMEOUT = 0x0000_0079;
        /// <summary>
        /// ERROR_INSUFFICIENT_BUFFER (0x7A = 122) and ERROR_MORE_DATA (0xEA = 234) are separate
        /// values, so a buffer-size check written against one does not match the other.
        /// </summary>
        public const UInt32 ERROR_INSUFFICIENT_BUFFER = 0x0000_007A; // dderror
        /// <summary>
        /// ERROR_INVALID_NAME (0x7B = 123), ERROR_BAD_PATHNAME (0xA1 = 161) and
        /// ERROR_FILENAME_EXCED_RANGE (0xCE = 206) are three separate path-related codes.
        /// </summary>
        public const UInt32 ERROR_INVALID_NAME = 0x0000_007B;
        public const UInt32 ERROR_INVALID_LEVEL = 0x0000_007C;
        public const UInt32 ERROR_NO_VOLUME_LABEL = 0x0000_007D;
        /// <summary>
        /// All 32 bits are set here: the value is uint.MaxValue (4294967295), and it breaks the
        /// ascending order. When this is compared with an int -1, C# widens both sides to long, so
        /// -1 == 0xFFFF_FFFF is false. A signed value has to be converted with unchecked((uint)x)
        /// before the comparison.
        /// </summary>
        public const UInt32 ERROR_INVALID_FILE_ATTRIBUTES = 0xFFFF_FFFF;

        public const UInt32 ERROR_MOD_NOT_FOUND = 0x0000_007E;
        public const UInt32 ERROR_PROC_NOT_FOUND = 0x0000_007F;
        public const UInt32 ERROR_WAIT_NO_CHILDREN = 0x0000_0080;
        public const UInt32 ERROR_CHILD_NOT_COMPLETE = 0x0000_0081;
        public const UInt32 ERROR_DIRECT_ACCESS_HANDLE = 0x0000_0082;
        public const UInt32 ERROR_NEGATIVE_SEEK = 0x0000_0083;
        public const UInt32 ERROR_SEEK_ON_DEVICE = 0x0000_0084;
        public const UInt32 ERROR_IS_JOIN_TARGET = 0x0000_0085;
        public const UInt32 ERROR_IS_JOINED = 0x0000_0086;
        public const UInt32 ERROR_IS_SUBSTED = 0x0000_0087;
        public const UInt32 ERROR_NOT_JOINED = 0x0000_0088;
        public const UInt32 ERROR_NOT_SUBSTED = 0x0000_0089;
        public const UInt32 ERROR_JOIN_TO_JOIN = 0x0000_008A;
        public const UInt32 ERROR_SUBST_TO_SUBST = 0x0000_008B;
        public const UInt32 ERROR_JOIN_TO_SUBST = 0x0000_008C;
        public const UInt32 ERROR_SUBST_TO_JOIN = 0x0000_008D;
        /// <summary>
        /// ERROR_BUSY_DRIVE (0x8E = 142), ERROR_PATH_BUSY (0x94 = 148) and ERROR_BUSY (0xAA = 170)
        /// are three distinct busy codes.
        /// </summary>
        public const UInt32 ERROR_BUSY_DRIVE = 0x0000_008E;
        public const UInt32 ERROR_SAME_DRIVE = 0x0000_008F;
        public const UInt32 ERROR_DIR_NOT_ROOT = 0x0000_0090;
        /// <summary>
        /// ERROR_DIR_NOT_EMPTY is 0x91 = 145, directly after ERROR_DIR_NOT_ROOT at 0x90 = 144.
        /// </summary>
        public const UInt32 ERROR_DIR_NOT_EMPTY = 0x0000_0091;
        public const UInt32 ERROR_IS_SUBST_PATH = 0x0000_0092;
        public const UInt32 ERROR_IS_JOIN_PATH = 0x0000_0093;
        public const UInt32 ERROR_PATH_BUSY = 0x0000_0094;
        public const UInt32 ERROR_IS_SUBST_TARGET = 0x0000_0095;
        public const UInt32 ERROR_SYSTEM_TRACE = 0x0000_0096;
        public const UInt32 ERROR_INVALID_EVENT_COUNT = 0x0000_0097;
        public const UInt32 ERROR_TOO_MANY_MUXWAITERS = 0x0000_0098;
        public const UInt32 ERROR_INVALID_LIST_FORMAT = 0x0000_0099;
        public const UInt32 ERROR_LABEL_TOO_LONG = 0x0000_009A;
        public const UInt32 ERROR_TOO_MANY_TCBS = 0x0000_009B;
        public const UInt32 ERROR_SIGNAL_REFUSED = 0x0000_009C;
        public const UInt32 ERROR_DISCARDED = 0x0000_009D;
        public const UInt32 ERROR_NOT_LOCKED = 0x0000_009E;
        public const UInt32 ERROR_BAD_THREADID_ADDR = 0x0000_009F;
        public const UInt32 ERROR_BAD_ARGUMENTS = 0x0000_00A0;
        public const UInt32 ERROR_BAD_PATHNAME = 0x0000_00A1;
        public const UInt32 ERROR_SIGNAL_PENDING = 0x0000_00A2;

        public const UInt32 ERROR_MAX_THRDS_REACHED = 0x0000_00A4;

        public const UInt32 ERROR_LOCK_FAILED = 0x0000_00A7;

        public const UInt32 ERROR_BUSY = 0x0000_00AA; // dderror

        public const UInt32 ERROR_CANCEL_VIOLATION = 0x0000_00AD;
        public const UInt32 ERROR_ATOMIC_LOCKS_NOT_SUPPORTED = 0x0000_00AE;

        public const UInt32 ERROR_INVALID_SEGMENT_NUMBER = 0x0000_00B4;

        public const UInt32 ERROR_INVALID_ORDINAL = 0x0000_00B6;
        public const UInt32 ERROR_ALREADY_EXISTS = 0x0000_00B7;

        public const UInt32 ERROR_INVALID_FLAG_NUMBER = 0x0000_00BA;
        public const UInt32 ERROR_SEM_NOT_FOUND = 0x0000_00BB;
        public const UInt32 ERROR_INVALID_STARTING_CODESEG = 0x0000_00BC;
        public const UInt32 ERROR_INVALID_STACKSEG = 0x0000_00BD;
        public const UInt32 ERROR_INVALID_MODULETYPE = 0x0000_00BE;
        public const UInt32 ERROR_INVALID_EXE_SIGNATURE = 0x0000_00BF;
        public const UInt32 ERROR_EXE_MARKED_INVALID = 0x0000_00C0;
        public const UInt32 ERROR_BAD_EXE_FORMAT = 0x0000_00C1;
        public const UInt32 ERROR_ITERATED_DATA_EXCEEDS_64k = 0x0000_00C2;
        public const UInt32 ERROR_INVALID_MINALLOCSIZE = 0x0000_00C3;
        public const UInt32 ERROR_DYNLINK_FROM_INVALID_RING = 0x0000_00C4;
        public const UInt32 ERROR_IOPL_NOT_ENABLED = 0x0000_00C5;
        public const UInt32 ERROR_INVALID_SEGDPL = 0x0000_00C6;
        public const UInt32 ERROR_AUTODATASEG_EXCEEDS_64k = 0x0000_00C7;
        public const UInt32 ERROR_RING2SEG_MUST_BE_MOVABLE = 0x0000_00C8;
        public const UInt32 ERROR_RELOC_CHAIN_XEEDS_SEGLIM = 0x0000_00C9;
        public const UInt32 ERROR_INFLOOP_IN_RELOC_CHAIN = 0x0000_00CA;
        public const UInt32 ERROR_ENVVAR_NOT_FOUND = 0x0000_00CB;

        public const UInt32 ERROR_NO_SIGNAL_SENT = 0x0000_00CD;
        public const UInt32 ERROR_FILENAME_EXCED_RANGE = 0x0000_00CE;
        public const UInt32 ERROR_RING2_STACK_IN_USE = 0x0000_00CF;
        public const UInt32 ERROR_META_EXPANSION_TOO_LONG = 0x0000_00D0;
        public const UInt32 ERROR_INVALID_SIGNAL_NUMBER = 0x0000_00D1;
        public const UInt32 ERROR_THREAD_1_INACTIVE = 0x0000_00D2;
        /// <summary>
        /// ERROR_LOCKED (0xD4 = 212) is separate from ERROR_LOCK_VIOLATION (33) and
        /// ERROR_LOCK_FAILED (0xA7 = 167).
        /// </summary>
        public const UInt32 ERROR_LOCKED = 0x0000_00D4;
        public const UInt32 ERROR_TOO_MANY_MODULES = 0x0000_00D6;
        public const UInt32 ERROR_NESTING_NOT_ALLOWED = 0x0000_00D7;
        public const UInt32 ERROR_EXE_MACHINE_TYPE_MISMATCH = 0x0000_00D8;
        public const UInt32 ERROR_EXE_CANNOT_MODIFY_SIGNED_BINARY = 0x0000_00D9;
        public const UInt32 ERROR_EXE_CANNOT_MODIFY_STRONG_SIGNED_BINARY = 0x0000_00DA;

        /// <summary>
        /// ERROR_BAD_PIPE through ERROR_PIPE_NOT_CONNECTED run from 0xE6 = 230 to 0xE9 = 233;
        /// ERROR_BROKEN_PIPE (0x6D = 109) lies outside this run.
        /// </summary>
        public const UInt32 ERROR_BAD_PIPE = 0x0000_00E6;
        public const UInt32 ERROR_PIPE_BUSY = 0x0000_00E7;
        public const UInt32 ERROR_NO_DATA = 0x0000_00E8;
        public const UInt32 ERROR_PIPE_NOT_CONNECTED = 0x0000_00E9;
        public const UInt32 ERROR_MORE_DATA = 0x0000_00EA;

        public const UInt32 ERROR_VC_DISCONNECTED = 0x0000_00F0;

        public const UInt32 ERROR_INVALID_EA_NAME = 0x0000_00FE;
        public const UInt32 ERROR_EA_LIST_INCONSISTENT = 0x0000_00FF;
        /// <summary>
        /// WAIT_TIMEOUT (0x102 = 258) has no ERROR_ prefix but shares this numbering, and it
        /// differs from ERROR_SEM_TIMEOUT (0x79 = 121).
        /// </summary>
        public const UInt32 WAIT_TIMEOUT = 0x0000_0102; // dderror
        public const UInt32 ERROR_NO_MORE_ITEMS = 0x0000_0103;

        public const UInt32 ERROR_CANNOT_COPY = 0x0000_010A;
        /// <summary>
        /// ERROR_DIRECTORY is 0x10B = 267 and ERROR_CANNOT_COPY is 0x10A = 266.
        /// </summary>
        public const UInt32 ERROR_DIRECTORY = 0x0000_010B;

        public const UInt32 ERROR_EAS_DIDNT_FIT = 0x0000_0113;
        public const UInt32 ERROR_EA_FILE_CORRUPT = 0x0000_0114;
        public const UInt32 ERROR_EA_TABLE_FULL = 0x0000_0115;
        public const UInt32 ERROR_INVALID_EA_HANDLE = 0x0000_0116;

        public const UInt32 ERROR_EAS_NOT_SUPPORTED = 0x0000_011A;

        public const UInt32 ERROR_NOT_OWNER = 0x0000_0120;

        public const UInt32 ERROR_TOO_MANY_POSTS = 0x0000_012A;
        /// <summary>
        /// ERROR_PARTIAL_COPY is 0x12B = 299.
        /// </summary>
        public const UInt32 ERROR_PARTIAL_COPY = 0x0000_012B;

        public const UInt32 ERROR_OPLOCK_NOT_GRANTED = 0x0000_012C;
        public const UInt32 ERROR_INVALID_OPLOCK_PROTOCOL = 0x0000_012D;

        public const UInt32 ERROR_DISK_TOO_FRAGMENTED = 0x0000_012E;

        /// <summary>
        /// ERROR_DELETE_PENDING is 0x12F = 303. It differs from both ERROR_ACCESS_DENIED (5) and
        /// ERROR_FILE_NOT_FOUND (2), so it needs its own comparison.
        /// </summary>
        public const UInt32 ERROR_DELETE_PENDING = 0x0000_012F;
        public const UInt32 ERROR_MR_MID_NOT_FOUND = 0x0000_013D;

        public const UInt32 ERROR_SCOPE_NOT_FOUND = 0x0000_013E;

        /// <summary>
        /// The cloud-file codes span 0x166 = 358 to 0x18E = 398. A range test 358 &lt;= code &lt;=
        /// 398 also accepts values in that span that no constant here names, such as 359, so it is
        /// wider than matching by name.
        /// </summary>
        public const UInt32 ERROR_CLOUD_FILE_SYNC_ROOT_METADATA_CORRUPT = 0x0000_0166;

        public const UInt32 ERROR_CLOUD_FILE_PROVIDER_NOT_RUNNING = 0x0000_016A;
        public const UInt32 ERROR_CLOUD_FILE_METADATA_CORRUPT = 0x0000_016B;
        public const UInt32 ERROR_CLOUD_FILE_METADATA_TOO_LARGE = 0x0000_016C;
        public const UInt32 ERROR_CLOUD_FILE_PROPERTY_BLOB_TOO_LARGE = 0x0000_016D;
        public const UInt32 ERROR_CLOUD_FILE_PROPERTY_BLOB_CHECKSUM_MISMATCH = 0x0000_016E;
        public const UInt32 ERROR_CLOUD_FILE_TOO_MANY_PROPERTY_BLOBS = 0x0000_0176;
        public const UInt32 ERROR_CLOUD_FILE_PROPERTY_VERSION_NOT_SUPPORTED = 0x0000_0177;
        public const UInt32 ERROR_CLOUD_FILE_NOT_IN_SYNC = 0x0000_0179;
        public const UInt32 ERROR_CLOUD_FILE_ALREADY_CONNECTED = 0x0000_017A;
        public const UInt32 ERROR_CLOUD_FILE_NOT_SUPPORTED = 0x0000_017B;
        public const UInt32 ERROR_CLOUD_FILE_INVALID_REQUEST = 0x0000_017C;
        public const UInt32 ERROR_CLOUD_FILE_READ_ONLY_VOLUME = 0x0000_017D;
        public const UInt32 ERROR_CLOUD_FILE_CONNECTED_PROVIDER_ONLY = 0x0000_017E;
        public const UInt32 ERROR_CLOUD_FILE_VALIDATION_FAILED = 0x0000_017F;
        public const UInt32 ERROR_CLOUD_FILE_AUTHENTICATION_FAILED = 0x0000_0182;
        public const UInt32 ERROR_CLOUD_FILE_INSUFFICIENT_RESOURCES = 0x0000_0183;
        public const UInt32 ERROR_CLOUD_FILE_NETWORK_UNAVAILABLE = 0x0000_0184;
        public const UInt32 ERROR_CLOUD_FILE_UNSUCCESSFUL = 0x0000_0185;
        public const UInt32 ERROR_CLOUD_FILE_NOT_UNDER_SYNC_ROOT = 0x0000_0186;
        /// <summary>
        /// ERROR_CLOUD_FILE_IN_USE (0x187 = 391) is not ERROR_SHARING_VIOLATION (32), so a sharing
        /// check against 32 alone does not catch it.
        /// </summary>
        public const UInt32 ERROR_CLOUD_FILE_IN_USE = 0x0000_0187;
        public const UInt32 ERROR_CLOUD_FILE_PINNED = 0x0000_0188;
        public const UInt32 ERROR_CLOUD_FILE_REQUEST_ABORTED = 0x0000_0189;
        public const UInt32 ERROR_CLOUD_FILE_PROPERTY_CORRUPT = 0x0000_018A;
        public const UInt32 ERROR_CLOUD_FILE_ACCESS_DENIED = 0x0000_018B;
        public const UInt32 ERROR_CLOUD_FILE_INCOMPATIBLE_HARDLINKS = 0x0000_018C;
        public const UInt32 ERROR_CLOUD_FILE_PROPERTY_LOCK_CONFLICT = 0x0000_018D;
        public const UInt32 ERROR_CLOUD_FILE_REQUEST_CANCELED = 0x0000_018E;
        /// <summary>
        /// 0x1E7 = 487 is the largest error code here apart from the all-ones
        /// ERROR_INVALID_FILE_ATTRIBUTES.
        /// </summary>
        public const UInt32 ERROR_INVALID_ADDRESS = 0x000001E7;

        /// <summary>
        /// One specific-right bit can have several names: a mask holding 0x1 keeps no record of
        /// whether FILE_READ_DATA or FILE_LIST_DIRECTORY set it. The values match FileSystemRights
        /// ReadData/ListDirectory, WriteData/CreateFiles, AppendData/CreateDirectories and
        /// ExecuteFile/Traverse.
        /// </summary>
        public const UInt32 FILE_READ_DATA = (0x0001);    // file & pipe
        public const UInt32 FILE_LIST_DIRECTORY = (0x0001); // directory

        public const UInt32 FILE_WRITE_DATA = (0x0002);    // file & pipe
        public const UInt32 FILE_ADD_FILE = (0x0002); // directory

        public const UInt32 FILE_APPEND_DATA = (0x0004);    // file
        public const UInt32 FILE_ADD_SUBDIRECTORY = (0x0004); // directory
        public const UInt32 FILE_CREATE_PIPE_INSTANCE = (0x0004); // named pipe

        public const UInt32 FILE_READ_EA = (0x0008);    // file & directory

        public const UInt32 FILE_WRITE_EA = (0x0010);    // file & directory

        public const UInt32 FILE_EXECUTE = (0x0020);    // file
        public const UInt32 FILE_TRAVERSE = (0x0020); // directory

        /// <summary>
        /// FILE_DELETE_CHILD (0x40) equals FileSystemRights.DeleteSubdirectoriesAndFiles and is a
        /// different bit from the standard DELETE right (0x1_0000).
        /// </summary>
        public const UInt32 FILE_DELETE_CHILD = (0x0040); // directory

        public const UInt32 FILE_READ_ATTRIBUTES = (0x0080);    // all

        public const UInt32 FILE_WRITE_ATTRIBUTES = (0x0100);    // all

        /// <summary>
        /// 0xF_0000 | 0x10_0000 | 0x1FF = 0x1F_01FF, where 0x1FF is the nine specific bits 0x1
        /// through 0x100 together; the result equals FileSystemRights.FullControl.
        /// </summary>
        public const UInt32 FILE_ALL_ACCESS = (STANDARD_RIGHTS_REQUIRED | SYNCHRONIZE | 0x1FF);

        /// <summary>
        /// 0x2_0000 | 0x1 | 0x80 | 0x8 | 0x10_0000 = 0x12_0089, the same value as
        /// FileSystemRights.Read.
        /// </summary>
        public const UInt32 FILE_GENERIC_READ = (STANDARD_RIGHTS_READ | FILE_READ_DATA | FILE_READ_ATTRIBUTES | FILE_READ_EA | SYNCHRONIZE);

        /// <summary>
        /// 0x2_0000 | 0x2 | 0x100 | 0x10 | 0x4 | 0x10_0000 = 0x12_0116, equal to
        /// FileSystemRights.Write; it contains none of the read bits 0x1, 0x8 or 0x80.
        /// </summary>
        public const UInt32 FILE_GENERIC_WRITE = (STANDARD_RIGHTS_WRITE | FILE_WRITE_DATA | FILE_WRITE_ATTRIBUTES | FILE_WRITE_EA | FILE_APPEND_DATA | SYNCHRONIZE);

        /// <summary>
        /// 0x2_0000 | 0x80 | 0x20 | 0x10_0000 = 0x12_00A0. FileSystemRights.ReadAndExecute is this
        /// OR'd with FILE_GENERIC_READ: 0x12_0089 | 0x12_00A0 = 0x12_00A9.
        /// </summary>
        public const UInt32 FILE_GENERIC_EXECUTE = (STANDARD_RIGHTS_EXECUTE | FILE_READ_ATTRIBUTES | FILE_EXECUTE | SYNCHRONIZE);

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_SHARE_READ = 0x00000001;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_SHARE_WRITE = 0x00000002;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_SHARE_DELETE = 0x00000004;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_READONLY = 0x00000001;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_HIDDEN = 0x00000002;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_SYSTEM = 0x00000004;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_DIRECTORY = 0x00000010;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_ARCHIVE = 0x00000020;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_DEVICE = 0x00000040;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_NORMAL = 0x00000080;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_TEMPORARY = 0x00000100;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_SPARSE_FILE = 0x00000200;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_REPARSE_POINT = 0x00000400;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_COMPRESSED = 0x00000800;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_OFFLINE = 0x00001000;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_NOT_CONTENT_INDEXED = 0x00002000;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_ENCRYPTED = 0x00004000;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ATTRIBUTE_VIRTUAL = 0x00010000;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_NOTIFY_CHANGE_FILE_NAME = 0x00000001;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_NOTIFY_CHANGE_DIR_NAME = 0x00000002;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_NOTIFY_CHANGE_ATTRIBUTES = 0x00000004;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_NOTIFY_CHANGE_SIZE = 0x00000008;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_NOTIFY_CHANGE_LAST_WRITE = 0x00000010;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_NOTIFY_CHANGE_LAST_ACCESS = 0x00000020;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_NOTIFY_CHANGE_CREATION = 0x00000040;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_NOTIFY_CHANGE_SECURITY = 0x00000100;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ACTION_ADDED = 0x00000001;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ACTION_REMOVED = 0x00000002;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ACTION_MODIFIED = 0x00000003;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ACTION_RENAMED_OLD_NAME = 0x00000004;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_ACTION_RENAMED_NEW_NAME = 0x00000005;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_SEQUENTIAL_WRITE_ONCE = 0x00100000;

        /// <summary>
        /// Winnt.h
        /// </summary>
        public const UInt32 FILE_SUPPORTS_TRANSACTIONS = 0x00200000;
    }
}
