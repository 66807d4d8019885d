using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Fenvivia.Common;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Xunit;
using HttpMethod = Fenvivia.Common.Http.HttpMethod;

namespace Rentevia.Tests.Common.Http
{
    /// <summary>
    /// Requests against a server on loopback that answers with an ETag and honours If-None-Match,
    /// and under /digest asks for and checks Digest authentication.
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

        [Fact]
        public void AWriteCarriesNoCachedETagAndAnEmptyBodyIsSent()
        {
            SecEtagCache.Current.Invalidate();
            var client = HttpClientFactory.Create(SecEtagCache.Current, false);
            client.Execute(new HttpRequest(HttpMethod.GET, _url), CancellationToken.None);

            var write = client.Execute(new HttpRequest(HttpMethod.POST, _url) { Content = new StringContent() }, CancellationToken.None);
            Assert.Null(_lastIfNoneMatch);
            Assert.Equal(HttpStatusCode.OK, write.StatusCode);
            SecEtagCache.Current.Invalidate();
        }

        [Fact]
        public void AnEscapedQueryValueIsEscapedOnlyOnce()
        {
            var request = new HttpRequest(HttpMethod.GET, _url + "?page=2&name=a%20b%26c");
            Assert.Equal("a b&c", request.Parameters["name"]);
            Assert.Equal("2", request.Parameters["page"]);
            Assert.Contains("/settings?page=2&name=a%20b%26c", request.UrlWithParameter());
            // A sign-in's redirect carries its token in the fragment.
            Assert.Equal("t1", HttpUtils.UrlToParameterDictionary(_url + "#access_token=t1&expires_in=3600", true)["access_token"]);
        }

        [Fact]
        public void ADigestChallengeIsAnsweredAndTheRequestCanBeSentAgain()
        {
            var client = HttpClientFactory.Create(null, false);
            var request = new HttpRequest(HttpMethod.GET, _url.Replace("/settings", "/digest")) { HttpAuthorization = new HttpAuthorization("alice", "secret") };

            Assert.Equal(HttpStatusCode.OK, client.Execute(request, CancellationToken.None).StatusCode);
            Assert.Equal(HttpStatusCode.OK, client.Execute(request, CancellationToken.None).StatusCode);
        }

        /// <summary>
        /// RFC 2617 with qop: H(H(user:realm:password):nonce:nc:cnonce:qop:H(method:uri[:H(body)])).
        /// </summary>
        private static bool IsValidDigest(string authorization, string method, string body)
        {
            if (authorization == null || !authorization.StartsWith("Digest "))
                return false;
            var p = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(authorization.Substring(7), @"(\w+)=(?:""([^""]*)""|([^,\s]*))"))
                p[m.Groups[1].Value] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
            string H(string text) => BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
            if (!p.ContainsKey("response") || !p.ContainsKey("qop") || p["realm"] != "Rentevia test")
                return false;
            var a2 = method + ":" + p["uri"] + (p["qop"] == "auth-int" ? ":" + H(body) : "");
            var nc = Convert.ToInt32(p["nc"], 16).ToString("x8");
            return p["response"] == H(H("alice:" + p["realm"] + ":secret") + ":" + p["nonce"] + ":" + nc + ":" + p["cnonce"] + ":" + p["qop"] + ":" + H(a2));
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

                if (context.Request.Url.AbsolutePath == "/digest")
                {
                    if (!IsValidDigest(context.Request.Headers["Authorization"], context.Request.HttpMethod, ""))
                    {
                        context.Response.StatusCode = 401;
                        context.Response.AddHeader("WWW-Authenticate", "Digest realm=\"Rentevia test\", qop=\"auth,auth-int\", nonce=\"dcd98b7102dd2f0e\"");
                    }

                    context.Response.Close();
                    continue;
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
                    // A charset name that .NET does not know, as some servers send it.
                    context.Response.ContentType = "text/plain; charset=utf8";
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
