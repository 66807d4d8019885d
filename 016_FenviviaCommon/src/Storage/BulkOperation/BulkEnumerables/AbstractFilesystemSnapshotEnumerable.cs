using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Fenvivia.Common.Storage.BulkOperation.BulkEnumerables
{

	/// <summary>
	///     Abstract base class for enumerables performing a bulk operation on a filesystem.
	///
	///     The items will be enumerated on instantiation.
	/// </summary>
	public abstract class AbstractFilesystemSnapshotEnumerable : AbstractFilesystemEnumerable
	{
		private readonly IList<StorageEntryInfoWithRootItem> _enumeratedItems;
		private readonly BulkOperationProgress<StorageEntryInfoWithRootItem> _progress;

		protected readonly IList<StorageEntryInfoWithRootItem> RootItems;

		/// <param name="storage">The filesystem configuration</param>
		/// <param name="rootItemIds">The ids of the root items</param>
		protected AbstractFilesystemSnapshotEnumerable(LocalStorageOperator storage,
			IList<string> rootItemIds)
			: this(
				storage, rootItemIds, null, null, CancellationToken.None)
		{
		}

		/// <param name="storage">The filesystem configuration</param>
		/// <param name="context">Contextual information for the bulk enumerator</param>
		/// <param name="progress">A progress</param>
		/// <param name="cancellationToken">A cancellation token</param>
		/// <param name="rootItemIds">The ids of the root items</param>
		protected AbstractFilesystemSnapshotEnumerable(LocalStorageOperator storage,
			IList<string> rootItemIds,
			RecursiveEnumerableContext context,
			IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress,
			CancellationToken cancellationToken) : base(storage, context)
		{
			_enumeratedItems = new List<StorageEntryInfoWithRootItem>();
			RootItems = new List<StorageEntryInfoWithRootItem>();
			foreach (var id in rootItemIds)
			{
				RootItems.Add(new StorageEntryInfoWithRootItem(Storage.GetItemInfo(id), null));
			}

			_progress = new BulkOperationProgress<StorageEntryInfoWithRootItem>();

			// The whole tree is walked here, in the constructor. Cancelling throws out of the
			// constructor, so no half-filled instance is ever returned.
			WalkThroughRootItems(entry =>
			{
				cancellationToken.ThrowIfCancellationRequested();
				// && binds tighter than ||. Skipped entries are left out of both the list and the
				// totals.
				if (entry.IsRootItem && Context.ExcludeRoot ||
					entry.IsDirectory && Context.ExcludeDirectories)
				{
					return;
				}

				_enumeratedItems.Add(entry);
				// The total is the sum of FileSize over the kept entries, e.g. files of 100 and
				// 250 give 350.
				_progress.TotalAtomicOperationsCount += entry.FileSize;
				_progress.TotalItemCount++;

				// A clone is reported rather than _progress itself, which keeps changing as the
				// walk continues.
				progress?.Report(_progress.Clone());
			},
				cancellationToken);
		}

		public override long TotalAtomicOperationsCount => _progress.TotalAtomicOperationsCount;

		public override long TotalItemCount => _progress.TotalItemCount;


		protected abstract void WalkThroughRootItems(Action<StorageEntryInfoWithRootItem> action,
			CancellationToken cancellationToken);


		public override IEnumerator<StorageEntryInfoWithRootItem> GetEnumerator()
		{
			// Every enumerator replays the same list, so enumerating again does not walk the
			// filesystem again.
			return new AbstractFilesystemSnapshotEnumerator(this);
		}


		public class
			AbstractFilesystemSnapshotEnumerator : IEnumerator<StorageEntryInfoWithRootItem>,
				IDisposable
		{
			private readonly AbstractFilesystemSnapshotEnumerable _enumerable;
			private int _currentPosition = -1;

			public AbstractFilesystemSnapshotEnumerator(
				AbstractFilesystemSnapshotEnumerable enumerable)
			{
				_enumerable = enumerable;
			}

			public StorageEntryInfoWithRootItem Current => _enumerable._enumeratedItems[_currentPosition];

			object IEnumerator.Current => Current;

			public void Dispose()
			{
			}

			public bool MoveNext()
			{
				// With an empty list this returns false at once. After the end, the position stays
				// on the last index, so Current still returns the last item.
				if (_currentPosition >= _enumerable._enumeratedItems.Count - 1)
				{
					return false;
				}

				_currentPosition++;
				return true;
			}

			public void Reset()
			{
				_currentPosition = -1;
			}
		}
	}
}
