/*
 * Blocks until the token is cancelled or the timeout passes; returns true when cancellation came
 * first.
 */
using System;

namespace Fenvivia.Common
{
    static class CancellationTokenExtensions
    {
        public static bool WaitFor(this System.Threading.CancellationToken cToken, TimeSpan timeout)
        {
            var waitHandle = cToken.WaitHandle;
            var ret = waitHandle.WaitOne(timeout);
            return ret;
        }
    }
}
