using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Fenvivia.Common;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Xunit;
using HttpMethod = Fenvivia.Common.Http.HttpMethod;

namespace Rentevia.Tests.Common.Http
{
    /// <summary>
    /// Requests against a server on loopback that answers with an ETag and honours If-None-Match.
    /// </summary>
    public class HttpClientTests : IDisposable
    {
        private const string ETag = "\"v1\"";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _url;
        private int _requests;
        private string _lastIfNoneMatch;

        public HttpClientTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
            var port = FreePort();
            _url = $"http://127.0.0.1:{port}/settings";
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        [Fact]
        public void ETagCacheAnswersNotModifiedAndOfflineClientSendsNothing()
        {
            SecEtagCache.Current.Invalidate();
            var client = HttpClientFactory.Create(SecEtagCache.Current, false);

            var first = client.Execute(new HttpRequest(HttpMethod.GET, _url), CancellationToken.None);
            Assert.Equal(HttpStatusCode.OK, first.StatusCode);
            Assert.Equal("hello", ((StringContent)first.Content).ContentString);

            var second = client.Execute(new HttpRequest(HttpMethod.GET, _url), CancellationToken.None);
            Assert.Equal(ETag, _lastIfNoneMatch);
            Assert.Equal(HttpStatusCode.NotModified, second.StatusCode);
            Assert.Equal("hello", ((StringContent)second.Content).ContentString);
            Assert.True(client.TryGetCachedResponse(new HttpRequest(HttpMethod.GET, _url)).Cached);

            var offline = HttpClientFactory.Create(SecEtagCache.Current, true);
            Assert.Throws<UnknownHostException>(() => offline.Execute(new HttpRequest(HttpMethod.GET, _url), CancellationToken.None));
            Assert.Equal(2, _requests);
            SecEtagCache.Current.Invalidate();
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
                catch (HttpListenerException)
                {
                    return;
                }

                Interlocked.Increment(ref _requests);
                _lastIfNoneMatch = context.Request.Headers["If-None-Match"];
                if (_lastIfNoneMatch == ETag)
                {
                    context.Response.StatusCode = 304;
                }
                else
                {
                    var body = Encoding.UTF8.GetBytes("hello");
                    context.Response.Headers["ETag"] = ETag;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }

                context.Response.Close();
            }
        }

        private static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        public void Dispose() => _listener.Close();
    }
}
