using System;
using System.Runtime.InteropServices;
using System.Security;


/// <summary>
/// Skips the runtime's stack walk for unmanaged-code permission on every call into these imports.
/// </summary>
[SuppressUnmanagedCodeSecurity]
public class SecurityNative
{
    /// <summary>
    /// SetLastError lets a caller read the failure code via Marshal.GetLastWin32Error after a false
    /// return.
    /// </summary>
    [DllImport("Advapi32.dll", SetLastError = true)]
    public static extern bool SetSecurityDescriptorDacl(
        ref SECURITY_DESCRIPTOR sd,
        bool bDaclPresent,             // discretionary ACL present
        IntPtr Dacl,                   // discretionary ACL
        bool bDaclDefaulted            // discretionarydefaulted
        );

    [DllImport("Advapi32.dll", SetLastError = true)]
    public static extern bool InitializeSecurityDescriptor(
        out SECURITY_DESCRIPTOR sd,
        uint dwRevision                 // revision level
        );

    /// <summary>
    /// Unicode entry point. The account name is marshalled as a null-terminated wide string.
    /// </summary>
    [DllImport("Advapi32.dll", CharSet = CharSet.Unicode)]
    public static extern bool LookupAccountNameW(
        IntPtr lpSystemName,                                        // address of string for system name
        [MarshalAs(UnmanagedType.LPWStr)] string lpAccountName,     // address of string for account name
        IntPtr Sid,                                                 // address of security identifier
        out uint cbSid,                                             // address for size of security identifier
        IntPtr ReferencedDomainName,                                // address of string for referenced domain
        out uint cchReferencedDomainName,                           // address for size of domain string
        out uint peUse                                              // address of SID-type indicator
        );

    /// <summary>
    /// Returns the SID length in bytes. The result is undefined if pSid is not a valid SID.
    /// </summary>
    [DllImport("Advapi32.dll", EntryPoint = "GetLengthSid")]
    public static extern int GetLengthSid(IntPtr pSid);

    /// <summary>
    /// pAcl must point to at least nAclLength bytes, enough for the header plus every ACE added
    /// later.
    /// </summary>
    [DllImport("Advapi32.dll", SetLastError = true)]
    public static extern bool InitializeAcl(
        IntPtr pAcl,
        uint nAclLength,
        uint dwAclRevision);

    [DllImport("Advapi32.dll", SetLastError = true)]
    public static extern bool AddAccessAllowedAce(
        IntPtr pAcl,
        uint dwAceRevision,
        uint AccessMask,
        IntPtr pSid);
}
