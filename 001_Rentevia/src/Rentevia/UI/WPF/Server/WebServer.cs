using System;
using System.Net;
using System.Threading.Tasks;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.Server
{
    /// <summary>
    /// The local web server that receives a provider's OAuth redirect: it listens on one prefix and
    /// hands each request to the request handler, or a failure to the error handler.
    /// </summary>
    public class WebServer
    {
        private readonly bool _stopAfterFirstRequest;

        private HttpListener _listener;

        /// <param name="stopAfterFirstRequest">true takes no request after the first; the listener stays
        /// open until Stop, so that the answer queued for the first one still reaches the browser.</param>
        public WebServer(bool stopAfterFirstRequest)
        {
            _stopAfterFirstRequest = stopAfterFirstRequest;
        }

        public void Start(string prefix, Action<HttpListenerContext> onRequest, Action<Exception> onError)
        {
            var listener = new HttpListener();
            try
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
            }
            catch (Exception e)
            {
                Log.UI.Error("WebServer::Start()", e);
                onError(e);
                return;
            }

            _listener = listener;
            Task.Run(() => Listen(listener, onRequest, onError));
        }

        public void Stop()
        {
            var listener = _listener;
            _listener = null;
            if (listener != null && listener.IsListening)
            {
                listener.Close();
            }
        }

        private void Listen(HttpListener listener, Action<HttpListenerContext> onRequest, Action<Exception> onError)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e)
                {
                    // Stop closes the listener, which ends a pending GetContext without an error.
                    if (_listener == listener)
                    {
                        onError(e);
                    }

                    return;
                }

                onRequest(context);
                if (_stopAfterFirstRequest)
                {
                    return;
                }
            }
        }
    }

    public static class HttpListenerContextExtensions
    {
        public static void SendResponse(this HttpListenerContext context, HttpStatusCode statusCode, byte[] content)
        {
            context.Response.StatusCode = (int)statusCode;
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
        }
    }
}
