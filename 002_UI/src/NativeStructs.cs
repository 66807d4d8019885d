/*
 * Managed counterparts of the Windows security structures for ACEs, ACLs, security attributes and
 * security descriptors. C# structs default to sequential layout, so the field order here is the
 * layout used when they are marshalled.
 */
using System;

public struct ACCESS_ALLOWED_ACE
{
    public ACE_HEADER Header;
    public int Mask;
    public int SidStart;
}

public struct ACE_HEADER
{
    public byte AceType;
    public byte AceFlags;
    public ushort AceSize;
}

public struct ACL
{
    public byte AclRevision;
    public byte Sbz1;
    public ushort AclSize;
    public ushort AceCount;
    public ushort Sbz2;
}

public struct SECURITY_ATTRIBUTES
{
    public int nLength;
    public IntPtr lpSecurityDescriptor;
    public bool bInheritHandle;
}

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
