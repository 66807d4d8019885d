/*
 * Reports the atomic operations completed since the last report; One builds a fresh instance with
 * a delta of 1 on each read.
 */
namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    public class AtomicProgress
    {
        public static AtomicProgress One => new AtomicProgress {AtomicOperationsDeltaSinceLastCall = 1 };

        public long AtomicOperationsDeltaSinceLastCall;
    }
}
