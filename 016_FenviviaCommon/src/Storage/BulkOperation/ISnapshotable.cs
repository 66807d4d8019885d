/*
 * Declares taking a snapshot of T items, a flag that reports it, and reading it back; GetSnapshot
 * may return null.
 */
using Rentevia.Core.Annotations;
using System.Collections.Generic;

namespace Fenvivia.Common.Storage.BulkOperation
{
    public interface ISnapshotable<T>
    {
        void CreateSnapshot();

        bool SnapshotCreated { get; }

        [CanBeNull]
        IList<T> GetSnapshot();
    }
}
