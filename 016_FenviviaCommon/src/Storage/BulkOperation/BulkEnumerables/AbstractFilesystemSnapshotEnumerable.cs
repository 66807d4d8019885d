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
	///     The items will be enumerated once, when the snapshot is created.
	/// </summary>
	public abstract class AbstractFilesystemSnapshotEnumerable<T> : AbstractFilesystemEnumerable<T>, ISnapshotable<T>
		where T : StorageEntryInfoWithRootItem, new()
	{
		private IList<T> _enumeratedItems;
		private readonly BulkOperationProgress<T> _progress;
		private readonly IProgress<BulkOperationProgress<T>> _progressReceiver;
		private readonly CancellationToken _cancellationToken;

		protected readonly IList<T> RootItems;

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
			IProgress<BulkOperationProgress<T>> progress,
			CancellationToken cancellationToken) : base(storage, context)
		{
			RootItems = new List<T>();
			foreach (var id in rootItemIds)
			{
				RootItems.Add((T) Activator.CreateInstance(typeof(T), new object[] {Storage.GetStorageEntryInfoFromPath(id), null}));
			}

			_progress = new BulkOperationProgress<T>();
			_progressReceiver = progress;
			_cancellationToken = cancellationToken;
		}

		public bool SnapshotCreated => _enumeratedItems != null;

		/// <summary>
		/// The whole tree is walked here, once. The walk runs after construction, so the overrides
		/// below may use the fields of derived classes.
		/// </summary>
		public void CreateSnapshot()
		{
			var enumeratedItems = new List<T>();
			WalkThroughRootItems(walkedEntry =>
			{
				_cancellationToken.ThrowIfCancellationRequested();
				var entry = TransformItem(walkedEntry);
				// Skipped entries are left out of both the list and the totals.
				if (SkipEnumerationForItem(entry) || !Context.IsItemApplicable(entry))
				{
					return;
				}

				enumeratedItems.Add(entry);
				// The total is the sum of FileSize over the kept entries, e.g. files of 100 and
				// 250 give 350.
				_progress.TotalAtomicOperationsCount += entry.FileSize;
				_progress.TotalItemCount++;

				// A clone is reported rather than _progress itself, which keeps changing as the
				// walk continues.
				_progressReceiver?.Report(_progress.Clone());
			},
				_cancellationToken);
			_enumeratedItems = enumeratedItems;
		}

		public IList<T> GetSnapshot()
		{
			return _enumeratedItems;
		}

		public override long Count
		{
			get
			{
				if (!SnapshotCreated)
				{
					CreateSnapshot();
				}

				return _enumeratedItems.Count;
			}
		}

		protected abstract void WalkThroughRootItems(Action<T> action,
			CancellationToken cancellationToken);

		/// <summary>
		/// Lets a derived class complete each walked item before it is filtered and kept.
		/// </summary>
		protected virtual T TransformItem(T item)
		{
			return item;
		}

		protected virtual bool SkipEnumerationForItem(T item)
		{
			return false;
		}

		public override IEnumerator<T> GetEnumerator()
		{
			if (!SnapshotCreated)
			{
				CreateSnapshot();
			}

			// Every enumerator replays the same list, so enumerating again does not walk the
			// filesystem again.
			return new AbstractFilesystemSnapshotEnumerator(this);
		}


		public class
			AbstractFilesystemSnapshotEnumerator : IEnumerator<T>,
				IDisposable
		{
			private readonly AbstractFilesystemSnapshotEnumerable<T> _enumerable;
			private int _currentPosition = -1;

			public AbstractFilesystemSnapshotEnumerator(
				AbstractFilesystemSnapshotEnumerable<T> enumerable)
			{
				_enumerable = enumerable;
			}

			public T Current => _enumerable._enumeratedItems[_currentPosition];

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
