/*
 * Pipe stage contract: receives items and holds a handler for data-processed notifications.
 */
using System;

namespace Fenvivia.Common.Analytics.Pipe.Base
{
    public interface IReceiver<in T>
    {
        EventHandler<DataProcessedEventArgs> DataProcessedEventHandler { get; set; }

        void Receive(T obj);
    }
}
