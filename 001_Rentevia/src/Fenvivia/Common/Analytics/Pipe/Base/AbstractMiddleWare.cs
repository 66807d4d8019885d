/*
 * Base for pipe stages that take TFrom and pass TTo onward. Its event property reads and writes
 * the next receiver's, so every stage's handler ends up on the chain's final receiver.
 */
using System;

namespace Fenvivia.Common.Analytics.Pipe.Base
{
    public abstract class AbstractMiddleWare<TFrom, TTo> : Forwarder<TTo>, IReceiver<TFrom>
    {
        public abstract void Receive(TFrom obj);
        protected AbstractMiddleWare(IReceiver<TTo> nextReceiver) : base(nextReceiver)
        {
        }

        public EventHandler<DataProcessedEventArgs> DataProcessedEventHandler
        {
            get => Next.DataProcessedEventHandler;
            set => Next.DataProcessedEventHandler = value;
        }
    }
}
