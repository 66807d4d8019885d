/*
 * Holds the next receiver in a chain; Forward hands each object straight to it on the calling
 * thread.
 */
namespace Fenvivia.Common.Analytics.Pipe.Base
{
    public class Forwarder<T>
    {
        private IReceiver<T> _nextReceiver;

        public Forwarder(IReceiver<T> receiver)
        {
            Next = receiver;
        }

        protected IReceiver<T> Next
        {
            get => _nextReceiver;
            set => _nextReceiver = value;
        }

        protected void Forward(T obj) => Next.Receive(obj);
    }
}
