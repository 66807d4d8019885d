// Stands in for the usage-analytics server, an outside service. A loopback HTTP server
// (127.0.0.1, on a free port) that answers what the analytics client sends: GET {url}settings
// gives the server's analytics settings to a caller with the right token, and POST {url} takes a
// batch {"Value":[activities]} with the bearer and environment tokens, keeps its activities and
// answers 201. Past RequestLimit batches within LimitWindow it answers 429, and a body that is a
// bare array gets the server's 400 parse error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Rentevia.Stubs.Analytics
{
    public sealed class AnalyticsServerStandIn : LoopbackServer
    {
        public const string TooManyRequests = "The MaxConcurrentRequests limit was reached.";
        public const string ParseError = "JSON parse error: Expected '{', got '['";

        private readonly string _bearerToken, _environmentToken;
        private readonly Queue<DateTime> _recentBatches = new Queue<DateTime>();

        public AnalyticsServerStandIn(string bearerToken, string environmentToken)
        {
            _bearerToken = bearerToken;
            _environmentToken = environmentToken;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}/";
            Listen(Url);
        }

        public string Url { get; }

        public int BulkSize { get; set; } = 5;

        public int MaxItemCount { get; set; } = 4000;

        public bool AnalyticsEnabled { get; set; } = true;

        public int RequestLimit { get; set; } = int.MaxValue;

        public TimeSpan LimitWindow { get; set; } = TimeSpan.FromSeconds(1);

        /// <summary>
        /// The activities of every accepted batch, in the order they came.
        /// </summary>
        public List<JObject> Activities { get; } = new List<JObject>();

        /// <summary>
        /// The status of each answer to a POST.
        /// </summary>
        public List<int> Answers { get; } = new List<int>();

        protected override void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            int status;
            string body;
            if (request.HttpMethod == "GET" && path == "/settings")
            {
                if (request.Headers["X-AuthToken"] == "Bearer " + _bearerToken)
                {
                    status = 200;
                    body = JsonConvert.SerializeObject(new JObject { ["bulkSize"] = BulkSize, ["maxItemCount"] = MaxItemCount, ["analyticsEnabled"] = AnalyticsEnabled });
                }
                else
                {
                    status = 401;
                    body = "Unauthorized";
                }
            }
            else if (request.HttpMethod == "POST" && path == "/")
            {
                string content;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    content = reader.ReadToEnd();
                status = Accept(request, content, out body);
                Answers.Add(status);
            }
            else
            {
                status = 404;
                body = "Not Found";
            }

            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private int Accept(HttpListenerRequest request, string content, out string body)
        {
            if (request.Headers["Authorization"] != "Bearer " + _bearerToken || request.Headers["SecApp-Environment-Token"] != _environmentToken)
            {
                body = "Unauthorized";
                return 401;
            }

            var now = DateTime.UtcNow;
            while (_recentBatches.Count > 0 && now - _recentBatches.Peek() >= LimitWindow)
                _recentBatches.Dequeue();
            if (_recentBatches.Count >= RequestLimit)
            {
                body = TooManyRequests;
                return 429;
            }
            _recentBatches.Enqueue(now);

            JToken batch;
            try
            {
                batch = JToken.Parse(content);
            }
            catch (JsonException e)
            {
                body = "JSON parse error: " + e.Message;
                return 400;
            }
            if (batch is JArray)
            {
                body = ParseError;
                return 400;
            }
            if (!(batch["Value"] is JArray activities))
            {
                body = "Validation of json-schema failed.";
                return 400;
            }

            foreach (var activity in activities)
                Activities.Add((JObject)activity);
            body = string.Empty;
            return 201;
        }
    }
}
