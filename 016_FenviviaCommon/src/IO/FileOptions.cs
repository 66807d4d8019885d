using System;
namespace Fenvivia.Common.IO
{
	/// <summary>
	/// Options for opening a file. Use this flags sparingly, as any specific
	/// file system hints may constraint the use on platforms other than Windows.
	/// </summary>
	/// <remarks>
	/// Any of these flags may be combined together, as long as they don't
	/// affect the same category of value.
	/// </remarks>
	[Flags]
	public enum FileOptions : uint
	{
		/// <summary>
		/// Zero means no options; HasFlag(None) is true for every value, so test other flags with a
		/// mask.
		/// </summary>
		None = 0,
		/// <summary>
		/// Values below 0x10000 follow the Windows file attribute bits, and the higher ones follow
		/// the CreateFile flag bits.
		/// </summary>
		ReadOnly = 0x01,
		Hidden = 0x02,
		System = 0x04,
		Archive = 0x20,
		Normal = 0x80,
		Temporary = 0x100,
		Offline = 0x1000,
		Encrypted = 0x4000,
		/// <summary>
		/// If you want to open directories, you need to pass this flag.
		/// </summary>
		BackupSemantics = 0x02000000,
		DeleteOnClose = 0x04000000,
		NoBuffering = 0x20000000,
		OpenNoRecall = 0x00100000,
		OpenReparsePoint = 0x00200000,
		Overlapped = 0x40000000,
		/// <summary>
		/// Will become: <code>O_NOFOLLOW</code>
		/// </summary>
		PosixSemantics = 0x01000000,
		/// <summary>
		/// Should not be combined with <see cref="FileOptions.SequentialScan"/>.
		/// </summary>
		RandomAccess = 0x10000000,
		/// <summary>
		/// Should not be combined with <see cref="FileOptions.RandomAccess"/>.
		/// </summary>
		SequentialScan = 0x08000000,
		/// <summary>
		/// This value needs the uint base type, since 0x80000000 does not fit in a signed int.
		/// </summary>
		WriteThrough = 0x80000000,
	}
}
