// Base of the loopback HTTP stand-ins for outside servers (stubs/Analytics, stubs/KeyServer, the
// tests' WebDAV server): listens on a 127.0.0.1 address and hands each request, one at a time, to
// the stand-in's Handle.
using System;
using System.Net;
using System.Threading;

namespace Rentevia.Stubs
{
    public abstract class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        protected readonly object _lock = new object();

        protected void Listen(string url)
        {
            _listener.Prefixes.Add(url);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                lock (_lock)
                {
                    Handle(context);
                }
            }
        }

        protected abstract void Handle(HttpListenerContext context);
    }
}
