/*
 * Static facade that forwards both RunSync overloads to the AbstractAsyncHelpers subclass stored
 * in Implementation. That field must be assigned first, or every call throws
 * NullReferenceException.
 */
using System;
using System.Threading.Tasks;

namespace Fenvivia.Common.Helpers
{
    public abstract class AbstractAsyncHelpers
    {
        public abstract void RunSync(Func<Task> task);

        public abstract T RunSync<T>(Func<Task<T>> task);
    }

    public static class AsyncHelpers
    {
        public static AbstractAsyncHelpers Implementation;

        public static void RunSync(Func<Task> task)
        {
            Implementation.RunSync(task);
        }

        public static T RunSync<T>(Func<Task<T>> task)
        {
            // ReSharper disable once RedundantAssignment
            var result = Implementation.RunSync(task);

            return result;
        }
    }
}
