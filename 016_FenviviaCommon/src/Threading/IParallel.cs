/*
 * Parallel-loop contract over long index ranges and lists. Chunked overloads add a chunk size, and
 * bodies of type Action<T, long> receive a long alongside each item.
 */
using System;
using System.Collections.Generic;

namespace Fenvivia.Common.Threading
{
    public interface IParallel
    {
        /// <summary>
        /// The range is half-open, so For(0, 0, body) covers no index.
        /// </summary>
        void For(long fromInclusive, long toExclusive, Action<long> body);

        void Foreach<T>(IList<T> list, Action<T> body);

        void Foreach<T>(IList<T> list, Action<T, long> body);

        void ForeachChunked<T>(IList<T> list, long chunkSize, Action<T> body);

        void ForeachChunked<T>(IList<T> list, long chunkSize, Action<T, long> body);
    }
}
