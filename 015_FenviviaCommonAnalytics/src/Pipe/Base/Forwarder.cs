/*
 * Holds the next receiver and passes objects straight to it; Next must be non-null.
 */
namespace Fenvivia.Common.Analytics.Pipe.Base
{
	public class Forwarder<T>
	{
		protected IReceiver<T> Next { get; set; }

		public Forwarder(IReceiver<T> receiver)
		{
			Next = receiver;
		}

		protected void Forward(T obj)
		{
			Next.Receive(obj);
		}
	}
}
