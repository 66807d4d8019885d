/*
 * P/Invoke declarations for the Advapi32 calls that build a security descriptor and its access
 * control list, together with the sequential structs they use. In the Win32 API, a descriptor is
 * initialized, an ACL buffer sized from the SID lengths is initialized, and allow entries are
 * added. The ACL is then attached as the descriptor's DACL.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// This class contains the native win api calls related to security
/// </summary>
[SuppressUnmanagedCodeSecurity]
public class SecurityNative
{
    [DllImport("Advapi32.dll", SetLastError = true)]
    public static extern bool SetSecurityDescriptorDacl(ref SECURITY_DESCRIPTOR sd, bool bDaclPresent, IntPtr Dacl, bool bDaclDefaulted);

    [DllImport("Advapi32.dll", SetLastError = true)]
    public static extern bool InitializeSecurityDescriptor(out SECURITY_DESCRIPTOR sd, uint dwRevision);

    /// <summary>
    /// Without SetLastError, failure details from this call are not captured for
    /// Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("Advapi32.dll", CharSet = CharSet.Unicode)]
    public static extern bool LookupAccountNameW(
      IntPtr lpSystemName,
      [MarshalAs(UnmanagedType.LPWStr)] string lpAccountName,
      IntPtr Sid,
      out UInt32 cbSid,
      IntPtr ReferencedDomainName,
      out UInt32 cchReferencedDomainName,
      out UInt32 peUse);

    /// <summary>
    /// Gives the byte count to include for this SID when sizing an ACL buffer.
    /// </summary>
    [DllImport("Advapi32.dll", SetLastError = false)]
    public static extern int GetLengthSid(IntPtr pSid);

    [DllImport("Advapi32.dll", SetLastError = true)]
    public static extern bool InitializeAcl(IntPtr pAcl, uint nAclLength, uint dwAclRevision);

    [DllImport("Advapi32.dll", SetLastError = true)]
    public static extern bool AddAccessAllowedAce(IntPtr pAcl, uint dwAceRevision, uint AccessMask, IntPtr pSid);
}

/// <summary>
/// By Win32 convention, nLength must hold the struct's marshalled size before the struct is passed.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct SECURITY_ATTRIBUTES
{
    public int nLength;
    public IntPtr lpSecurityDescriptor;
    public bool bInheritHandle;
}

[StructLayout(LayoutKind.Sequential)]
public struct SECURITY_DESCRIPTOR
{
    public byte revision;
    public byte size;
    public short control;
    public IntPtr owner;
    public IntPtr group;
    public IntPtr sacl;
    public IntPtr dacl;
}

/// <summary>
/// SidStart is where the SID bytes begin inside the ACE, so AceSize spans the header, the mask and
/// the whole SID.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct ACCESS_ALLOWED_ACE
{
    public ACE_HEADER Header;
    public Int32 Mask;
    public Int32 SidStart;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct ACE_HEADER
{
    public byte AceType;
    public byte AceFlags;
    public UInt16 AceSize;
}

/// <summary>
/// Header only: InitializeAcl works on a raw buffer of nAclLength bytes, which must cover this
/// header plus every ACE added later.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct ACL
{
    public byte AclRevision;
    public byte Sbz1;
    public UInt16 AclSize;
    public UInt16 AceCount;
    public UInt16 Sbz2;
}
