/*
 * Storage entry used while handling conflicts. It adds a virtual file name, a physical directory
 * path, a virtual file path and a list of the entries it conflicts with to the entry with the
 * enumerated flag. A set virtual file name takes the place of the base display name, and the
 * subject is the parent id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class StorageEntryInfoWithRootItemAndConflictInfo : StorageEntryInfoWithRootItemAndEnumeratedFlag
    {
        #region fields

        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private string                                                       virtualFilenameWithExtension;

        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private string                                                       physicalDirPath;

        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private string                                                       virtualFilePath;

        /// <summary>
        /// Created with the object and never replaced. Callers add conflicting entries to the
        /// returned list directly, so the list can hold duplicates or stay empty.
        /// </summary>
        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private readonly List < StorageEntryInfoWithRootItemAndConflictInfo > conflictedItems =
                new List < StorageEntryInfoWithRootItemAndConflictInfo > ( );

        #endregion fields

        #region constructors

        /// <summary>
        /// Passes null as the root item.
        /// </summary>
        public StorageEntryInfoWithRootItemAndConflictInfo ( StorageEntryInfo storageEntryInfo ) : this ( storageEntryInfo , null )
        {
        }

        public StorageEntryInfoWithRootItemAndConflictInfo ( StorageEntryInfo storageEntryInfo , StorageEntryInfo rootItem )
                : base ( storageEntryInfo , rootItem )
        {
        }

        /// <summary>
        /// Marked obsolete with the error flag set, so any call to it is a compile error.
        /// </summary>
        [ Obsolete ( "Do not use! Will Throw NotImplementedException" , true ) ]
        public StorageEntryInfoWithRootItemAndConflictInfo ( ) : this ( null )
        {
            throw new NotImplementedException ( );
        }

        #endregion constructors

        #region properties

        public override string DisplayName
        {
            // Falls back to the base display name while VirtualFilenameWithExtenison is null.
            get { return VirtualFilenameWithExtenison ?? base.DisplayName; }
        }

        public override string Subject
        {
            // Returns ParentId, so entries in the same parent share a subject.
            get { return ParentId; }
        }

        public List < StorageEntryInfoWithRootItemAndConflictInfo > ConflictedItems
        {
            get { return conflictedItems; }
        }

        public string VirtualFilenameWithExtenison
        {
            get { return virtualFilenameWithExtension; }
            set { virtualFilenameWithExtension = value; }
        }

        /// <summary>
        /// We save the full, but unmounted physical dir path here, because while looking for our virtual files
        /// we need to know the full local path for storing them.
        /// </summary>
        public string PhysicalDirPath
        {
            get { return physicalDirPath; }
            set { physicalDirPath = value; }
        }

        public string VirtualFilePath
        {
            get { return virtualFilePath; }
            set { virtualFilePath = value; }
        }

        #endregion properties
    }
}
