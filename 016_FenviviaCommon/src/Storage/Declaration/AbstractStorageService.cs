/*
 * Declares the storage service contract: reporting which process locks a file, and supplying local
 * and temporary storage operators.
 */
using Fenvivia.Common.Storage.Enumerations;

namespace Fenvivia.Common.Storage.Declaration
{
    public abstract class AbstractStorageService
    {
        public abstract string FindProcessWhoLocksFile(string path);

        public abstract IStorageOperator GetLocalStorage();

        public abstract IStorageOperator GetTempStorage();
    }
}
