/*
 * Final stage: serializes a batch of activities as an object with a Value array and posts it to
 * the configured URL with bearer, protocol-version and environment-token headers. The response is
 * mapped to an AnalyticsStatusCode, and DataProcessedEventHandler is raised with that status, the
 * response text and the batch size. Any exception while sending or reading the response counts as
 * TryAgainLater, so earlier stages that share this handler can drop or retry items.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Analytics.Pipe.Base;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Analytics.Pipe
{
    public class SecAnalyticsOperator : IReceiver<IList<Activity>>
    {
        private const int ProtocolVersion = 1;
        private readonly string _authToken;
        private readonly string _environmentToken;
        private readonly IHttpClient _httpClient;
        private readonly string _url;

        public SecAnalyticsOperator(IHttpClient httpClient, string url, string authToken, string environmentToken)
        {
            _httpClient = httpClient;
            _url = url;
            _authToken = authToken;
            _environmentToken = environmentToken;
        }

		/// <summary>
		/// A plain settable delegate rather than an event, so each middleware's += through its
		/// delegating property adds to this one handler.
		/// </summary>
		public EventHandler<DataProcessedEventArgs> DataProcessedEventHandler { get; set; }

		public void Receive(IList<Activity> data)
        {
            var dataJson = JsonConvert.SerializeObject(new { Value = data }, Formatting.None);
            string message;
            AnalyticsStatusCode statusCode;
            try
            {
                var response = SendData(dataJson);
                message = response.Content.ToString();
                statusCode = GetAnalyticsStatusCode(response.StatusCode, message);
            }
            catch (Exception e)
            {
                Log.Analytics.Warn("AnalyticsOperator - Couldn't connect to server");
                Log.Analytics.Warn(e);
                statusCode = AnalyticsStatusCode.TryAgainLater;
                message = e.Message;
            }

            var args = new DataProcessedEventArgs
            {
                StatusCode = statusCode,
                Message = message,
                ElementsProcessed = data.Count
            };
            Log.Analytics.Info($"Sending finished with statuscode {args.StatusCode} and {Environment.NewLine}message {args.Message}");
            DataProcessedEventHandler?.Invoke(this, args);
        }

        private static AnalyticsStatusCode GetAnalyticsStatusCode(HttpStatusCode httpCode, string message)
        {
            AnalyticsStatusCode statusCode;
            // 201 Created maps to Processed; a 400 with the exact schema message maps to
            // CannotProcess, which the buffering stages treat like Processed and discard. A 429
            // with the exact rate-limit message, or any 500, maps to TryAgainLater, since && binds
            // tighter than ||. Everything else, including 200, maps to Error.
            if (httpCode == HttpStatusCode.Created)
            {
                statusCode = AnalyticsStatusCode.Processed;
            } 
            else if(httpCode == HttpStatusCode.BadRequest && string.Equals(message, "Validation of json-schema failed."))
            {
                statusCode = AnalyticsStatusCode.CannotProcess;
            }
			else if (httpCode ==  (HttpStatusCode) 429 && message == "Too many requests within a given amount of time." || httpCode == HttpStatusCode.InternalServerError)
			{
				statusCode = AnalyticsStatusCode.TryAgainLater;
            } 
            else
            {
                statusCode = AnalyticsStatusCode.Error;
            }
            return statusCode;
        }

        private HttpResponse SendData(string data)
        {
            Log.Analytics.InfoWithData("Trying to Send data", data);
            var httpContent = new StringContent(data);
            httpContent.AddHeader("Content-Type", $"{HttpConstants.ContentApplicationJson}; charset={HttpConstants.Utf8}");
            var httpRequest = new HttpRequest(HttpMethod.Post, _url)
			{
				Content = httpContent
			};
			httpRequest.AddHeader("Authorization", $"Bearer {_authToken}");
			httpRequest.AddHeader("Protocol-Version", ProtocolVersion.ToString());
			httpRequest.AddHeader("Environment-Token", _environmentToken);
			// Sent with CancellationToken.None, so pipeline cancellation does not interrupt a
			// request already in flight.
			var response = _httpClient.Execute(httpRequest, CancellationToken.None);
			return response;
        }
    }
}
