/*
 * Groups single items into fixed-size lists for the next stage and keeps them buffered until the
 * chain reports them handled. Receive appends each item and, once chunkSize items are buffered,
 * forwards a copy of the first chunkSize. The handler attached in the constructor removes that
 * many items from the front on Processed or CannotProcess.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.Analytics.Pipe.Base;

namespace Fenvivia.Common.Analytics.Pipe
{
    public class Bulker<T> : AbstractMiddleWare<T, IList<T>>
    {
        private readonly BulkerQueue _buffer;
        private readonly int _chunkSize;

        public Bulker(IReceiver<IList<T>> nextReceiver, int chunkSize, int maxItemCount) : base(nextReceiver)
        {
            _chunkSize = chunkSize;
            _buffer = new BulkerQueue(maxItemCount);
            DataProcessedEventHandler += (a, b) =>
            {
                if (b.StatusCode == AnalyticsStatusCode.Processed || b.StatusCode == AnalyticsStatusCode.CannotProcess)
                    _buffer.RemoveFirst(b.ElementsProcessed);
            };
        }

        public override void Receive(T obj)
        {
            _buffer.AddLast(obj);
            if (_buffer.Count >= _chunkSize)
                Forward(_buffer.Take(_chunkSize).ToList());
        }

        private sealed class BulkerQueue : LinkedList<T>
        {
            private readonly int _maxElements;

            public BulkerQueue(int maxElements)
            {
                _maxElements = maxElements;
            }

            public new void AddLast(T item)
            {
                if (Count >= _maxElements)
                    RemoveFirst();

                base.AddLast(item);
            }

            public void RemoveFirst(int n)
            {
                var i = 0;
                // n must not exceed Count, since LinkedList.RemoveFirst throws on an empty list.
                while (i++ < n)
                    RemoveFirst();
            }
        }
    }
}
