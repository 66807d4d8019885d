/*
 * Declares four abstract operations, two that run an Action plus Initialize and Reset, for
 * subclasses to supply.
 */
using System;

namespace Fenvivia.Common.Helpers
{
    public abstract class AbstractDispatcherHelper
    {
        public abstract void CheckBeginInvokeOnUI(Action action);
        public abstract void Initialize();
        public abstract void Reset();
        public abstract void InvokeOnUI(Action action);
    }
}
