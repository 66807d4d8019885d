/*
 * Adapts a delegate to IProgress<T>; each Report call runs that delegate synchronously on the
 * calling thread.
 */
using System;

namespace Fenvivia.Common.Helpers
{
    public class ProgressImpl<T> : IProgress<T>
    {
        private readonly Action<T> _report;

        public ProgressImpl(Action<T> report) { _report = report; }

        public void Report(T value)
        {
            _report(value);
        }
    }
}
