/*
 * Names the kinds of file: unknown, disk, character device, pipe or remote.
 */
namespace Fenvivia.Common.Storage
{
	public enum FileType : uint
	{
		Unknown = 0x00,
		DiskFile = 0x01,
		CharacterFile = 0x02,
		Pipe = 0x03,
		Remote = 0x8000,
	}
}
