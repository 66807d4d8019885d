/*
 * Base for a stage that takes TFrom and forwards TTo; its handler property reads and writes the
 * next stage's, so every stage subscribes to the final receiver's event.
 */
using System;

namespace Fenvivia.Common.Analytics.Pipe.Base
{
	public abstract class AbstractMiddleWare<TFrom, TTo> : Forwarder<TTo>, IReceiver<TFrom>
	{
		public EventHandler<DataProcessedEventArgs> DataProcessedEventHandler
		{
			get => Next.DataProcessedEventHandler;
			set => Next.DataProcessedEventHandler = value;
		}

		protected AbstractMiddleWare(IReceiver<TTo> nextReceiver) : base(nextReceiver)
		{
		}
		public abstract void Receive(TFrom obj);
	}
}
