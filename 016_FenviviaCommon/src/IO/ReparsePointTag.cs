namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Native reparse point tags (IO_REPARSE_TAG_*). The values match the file system's own, so a
    /// tag read from disk can be cast to this type.
    /// </summary>
    public enum ReparsePointTag : uint
    {
        None = 0x0,
        DriverExtender = 0x8000_0005,
        Hsm2 = 0x8000_0006,
        Sis = 0x8000_0007,
        Wim = 0x8000_0008,
        Csv = 0x8000_0009,
        Dfs = 0x8000_000A,
        FilterManager = 0x8000_000B,
        Dfsr = 0x8000_0012,
        Dedup = 0x8000_0013,
        Nfs = 0x8000_0014,
        MountPoint = 0xA000_0003,
        SymLink = 0xA000_000C,
        Hsm = 0xC000_0004,
        AppXStream = 0xC000_0014,
        // Online-only placeholders of the sync client carry the cloud files tag.
        DropboxSmartSync = 0x9000_001A,
    }
}
