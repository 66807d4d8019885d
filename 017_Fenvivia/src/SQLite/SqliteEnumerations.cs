using System;

// ReSharper disable InconsistentNaming

namespace SQLite
{
    /// <summary>
    /// Flag values combine bitwise; AllImplicit is ImplicitPK | ImplicitIndex (1 | 2 = 3).
    /// </summary>
    [Flags]
    public enum CreateFlags
    {
        None = 0,
        ImplicitPK = 1,    // create a primary key for field called 'Id' (Orm.ImplicitPkName)
        ImplicitIndex = 2,    // create an index for fields ending in 'Id' (Orm.ImplicitIndexSuffix)
        AllImplicit = 3,    // do both above

        AutoIncPK = 4      // force PK field to be auto inc
    }

    /// <summary>
    /// Values are bit flags meant to be OR-ed together; ReadWrite | Create (2 | 4 = 6) opens or
    /// creates a writable database.
    /// </summary>
    [Flags]
    public enum SQLiteOpenFlags
    {
        ReadOnly = 1,
        ReadWrite = 2,
        Create = 4,
        NoMutex = 0x8000,
        FullMutex = 0x10000,
        SharedCache = 0x00020000,
        PrivateCache = 0x00040000,
        ProtectionComplete = 0x00100000,
        ProtectionCompleteUnlessOpen = 0x00200000,
        /// <summary>
        /// This value equals ProtectionComplete | ProtectionCompleteUnlessOpen, so test the
        /// protection bits as a group rather than one by one.
        /// </summary>
        ProtectionCompleteUntilFirstUserAuthentication = 0x00300000,
        ProtectionNone = 0x00400000
    }
}
