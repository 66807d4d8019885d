using System;
using System.Runtime.InteropServices;

/// <summary>
/// Corresponds to ACL structure.
/// </summary>
[StructLayout (LayoutKind.Sequential)]
public struct ACL
{
	/// <summary>
	/// Revision level of the ACL.
	/// </summary>
	public byte AclRevision;

	/// <summary>
	/// Not used, must be 0.
	/// </summary>
	public byte Sbz1;

	/// <summary>
	/// Size, in bytes, of complete ACL.
	/// </summary>
	public ushort AclSize;

	/// <summary>
	/// Number of ACEs in the ACL.
	/// </summary>
	public ushort AceCount;

	/// <summary>
	/// Not used, must be 0.
	/// </summary>
	public ushort Sbz2;
} //end ACL

/// <summary>
/// Corresponds to the ACE_HEADER structure.
/// </summary>
[StructLayout (LayoutKind.Sequential)]
public struct ACE_HEADER 
{
	/// <summary>
	/// Type of the ACE.
	/// </summary>
	public byte AceType;
	
	//Flags to control the inheritance of ACEs
	public byte AceFlags;

	/// <summary>
	/// Size, in bytes, of ACE.
	/// </summary>
	public ushort AceSize;
} //end ACE_HEADER

/// <summary>
/// Corresponds to the ACCESS_ALLOWED_ACE structure
/// </summary>
[StructLayout (LayoutKind.Sequential)]
public struct ACCESS_ALLOWED_ACE 
{ 
	/// <summary>
	/// Type and size of ACE.
	/// </summary>
	public ACE_HEADER Header;

	/// <summary>
	/// Mask that defines the access rights. See AccessMask.
	/// </summary>
	public int Mask; 

	//First 4 bytes of variable length SID. The size is AceSize 
	//minus 8, and should be rounded up to a four byte boundary
	//with any extra bytes zeroed.
	public int SidStart; 
}

/// <summary>
/// Corresponds to the SECURITY_ATTRIBUTES structure.
/// </summary>
[StructLayout (LayoutKind.Sequential)]
public struct SECURITY_ATTRIBUTES
{
	/// <summary>
	/// Use Marshal.SizeOf(this)
	/// </summary>
	public int nLength;

	/// <summary>
	/// Points to a SECURITY_DESCRIPTOR structure that
	/// controls access to the object.
	/// </summary>
	public IntPtr lpSecurityDescriptor;

	/// <summary>
	/// Specifies whether the returned handle is inherited.
	/// </summary>
	public bool bInheritHandle; // BOOL
} //end SECURITY_ATTRIBUTES


/// <summary>
/// Corresponds to the SECURITY_DESCRIPTOR structure.
/// </summary>
[StructLayout (LayoutKind.Sequential)]
public struct SECURITY_DESCRIPTOR
{
	/// <summary>
	/// This order matches the native layout, so do not reorder. The pointers make the size differ
	/// between 32-bit and 64-bit.
	/// </summary>
	public byte revision;

	public byte size;

	/// <summary>
	/// Control bits, stored as a 16-bit value.
	/// </summary>
	public short control; // SECURITY_DESCRIPTOR_CONTROL;

	public IntPtr owner;

	public IntPtr group;

	/// <summary>
	/// These point to native ACLs and are null when there is none.
	/// </summary>
	public IntPtr sacl; // ACL

	public IntPtr dacl; // ACL
}
