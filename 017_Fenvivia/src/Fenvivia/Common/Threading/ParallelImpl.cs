/*
 * Runs loop bodies in parallel through the Task Parallel Library, with index-aware and chunked
 * variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fenvivia.Common.Threading
{
	public class ParallelImpl : IParallel
	{
		public void For(long fromInclusive, long toExclusive, Action<long> body)
		{
			System.Threading.Tasks.Parallel.For(fromInclusive, toExclusive, body);
		}

		public void Foreach<T>(IList<T> list, Action<T> body)
		{
			this.Foreach(list, (current, index) => body(current));
		}

		public void Foreach<T>(IList<T> list, Action<T, long> body)
		{
			// Parallel.For supplies indices as longs; they fit in an int because they stay below
			// list.Count.
			For(0, list.Count, l => body(list[Convert.ToInt32(l)], l));
		}

		public void ForeachChunked<T>(IList<T> list, long chunkSize, Action<T> body)
		{
			this.ForeachChunked(list, chunkSize, (current, index) => body(current));
		}

		public void ForeachChunked<T>(IList<T> list, long chunkSize, Action<T, long> body)
		{
			// For example, five items with chunkSize 2 give chunks [0,1], [2,3] and [4]; a
			// chunkSize of 0 throws DivideByZeroException.
			var chunks = list.Select((item, index) => new {item, index}).GroupBy(g => g.index/chunkSize).Select(g => g.Select(v => v.item).ToList()).ToList();

			for (int i = 0; i < chunks.Count; i++)
			{
				// Chunks run one after another and the items within a chunk run in parallel; the
				// item at j in chunk i gets index i*chunkSize + j, so the single item of chunk 2
				// gets 4. Capturing i is sound because each Foreach returns before i changes.
				this.Foreach(chunks[i], (item, j) => body(item, i*chunkSize + j));
			}
		}
	}
}
