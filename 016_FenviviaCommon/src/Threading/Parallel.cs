using System;
using System.Collections.Generic;

namespace Fenvivia.Common.Threading
{
    /// <summary>
    /// Static facade over IParallel; Implementation is set at program start.
    /// </summary>
    public static class Parallel
    {
        public static IParallel Implementation { get; set; }

        public static void For(long fromInclusive, long toExclusive, Action<long> body)
        {
            Implementation.For(fromInclusive, toExclusive, body);
        }

        public static void Foreach<T>(IList<T> list, Action<T> body)
        {
            Implementation.Foreach(list, body);
        }

        public static void Foreach<T>(IList<T> list, Action<T, long> body)
        {
            Implementation.Foreach(list, body);
        }

        public static void ForeachChunked<T>(IList<T> list, long chunkSize, Action<T> body)
        {
            Implementation.ForeachChunked(list, chunkSize, body);
        }

        public static void ForeachChunked<T>(IList<T> list, long chunkSize, Action<T, long> body)
        {
            Implementation.ForeachChunked(list, chunkSize, body);
        }
    }
}
