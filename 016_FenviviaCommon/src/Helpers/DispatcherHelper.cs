/*
 * Forwards each static call to the shared Implementation field, so a platform-specific
 * AbstractDispatcherHelper must be assigned before any call. While the field is null, every method
 * throws NullReferenceException.
 */
using System;

namespace Fenvivia.Common.Helpers
{
    public static class DispatcherHelper
    {
        public static AbstractDispatcherHelper Implementation;

        public static void CheckBeginInvokeOnUI(Action action)
        {
            Implementation.CheckBeginInvokeOnUI(action);
        }

        public static void InvokeOnUI(Action action)
        {
            Implementation.InvokeOnUI(action);
        }

        public static void Initialize()
        {
            Implementation.Initialize();
        }

        public static void Reset()
        {
            Implementation.Reset();
        }
    }
}
