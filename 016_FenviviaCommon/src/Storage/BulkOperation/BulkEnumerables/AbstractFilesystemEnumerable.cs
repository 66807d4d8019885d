using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Fenvivia.Common.Storage.BulkOperation.BulkEnumerables
{
	/// <summary>
	///     Abstract base class for enumerables performing a bulk operation on a filesystem
	/// </summary>
	public abstract class AbstractFilesystemEnumerable : AbstractBulkEnumerable<StorageEntryInfoWithRootItem>
	{
		protected readonly RecursiveEnumerableContext Context;
		protected readonly LocalStorageOperator Storage;

		protected AbstractFilesystemEnumerable(LocalStorageOperator storage,
			RecursiveEnumerableContext context)
		{
			// Null storage or context falls back to a default instance, so derived classes can
			// rely on both fields being non-null.
			Storage = storage ?? new LocalStorageOperator();

			Context = context ?? new RecursiveEnumerableContext();
		}
	}
}
