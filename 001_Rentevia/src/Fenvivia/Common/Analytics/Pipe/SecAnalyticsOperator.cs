/*
 * Sends a batch of activities as one JSON POST, wrapped in SecActivities, carrying bearer
 * authorization, a version header and an environment token header. The HTTP outcome is mapped to
 * an AnalyticsStatusCode, and any exception while sending counts as TryAgainLater. The result is
 * published through DataProcessedEventHandler together with the batch size, so a subscriber can
 * act on how many elements the call covered.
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
        private readonly String mBearerToken;

        private readonly String mEnvironmentToken;

        private readonly IHttpClient mHttpClient;

        private readonly String mUrl;

        public SecAnalyticsOperator(IHttpClient httpClient, String url, String authToken, String environmentToken)
        {
            mHttpClient = httpClient;
            mUrl = url;
            mBearerToken = authToken;
            mEnvironmentToken = environmentToken;
        }

        /// <summary>
        /// Raised once per Receive call, after the status is logged; nothing is raised when no
        /// handler is attached.
        /// </summary>
        public EventHandler<DataProcessedEventArgs> DataProcessedEventHandler { get; set; }

        public void Receive(IList<Activity> data)
        {
            var toSendData = new SecActivities<IList<Activity>>(data);

            var serializeObject = JsonConvert.SerializeObject(toSendData, Formatting.None);

            string message;
            AnalyticsStatusCode analyticsStatusCode;
            try
            {
                var httpResponse = Send(serializeObject);
                message = httpResponse.Content.ToString();
                analyticsStatusCode = ResponseHandling(httpResponse.StatusCode, message);
            }
            catch (Exception e)
            {
                Log.Analytics.Warn("A Problem occurred. Please try again later.", e);
                // Exceptions during sending are classed as retryable, and the exception message
                // takes the place of the response body.
                analyticsStatusCode = AnalyticsStatusCode.TryAgainLater;
                message = e.Message;
            }

            // ElementsProcessed is the whole batch size whatever the outcome; the status code
            // tells subscribers what may be done with those elements.
            var dataProcessedEventArgs = new DataProcessedEventArgs
            {
                StatusCode = analyticsStatusCode,
                Message = message,
                ElementsProcessed = data.Count
            };

            Log.Analytics.Info($"Status: {dataProcessedEventArgs.StatusCode}{Environment.NewLine}Message: {dataProcessedEventArgs.Message}");

            DataProcessedEventHandler?.Invoke(this, dataProcessedEventArgs);
        }

        /// <summary>
        /// Checked in order: 201 gives Processed; 400 with exactly the given parse-error body gives
        /// CannotProcess; 429 with exactly the concurrency-limit body, or any 500, gives
        /// TryAgainLater, because &amp;&amp; binds tighter than ||; everything else is Error. For
        /// example, a 429 with a different body, or a 400 with any other text, yields Error.
        /// </summary>
        private static AnalyticsStatusCode ResponseHandling(HttpStatusCode httpStatusCode, string message)
        {
            return
                httpStatusCode == HttpStatusCode.Created ? AnalyticsStatusCode.Processed :
                httpStatusCode == HttpStatusCode.BadRequest && string.Equals(message, "JSON parse error: Expected '{', got '['") ? AnalyticsStatusCode.CannotProcess :
                httpStatusCode == (HttpStatusCode)429 && message == "The MaxConcurrentRequests limit was reached." || httpStatusCode == HttpStatusCode.InternalServerError ? AnalyticsStatusCode.TryAgainLater
                    : AnalyticsStatusCode.Error;
        }
        
        private HttpResponse Send(string message)
        {
            Log.Analytics.Info("Send message: ", message);
            var stringContent = new StringContent(message);
            stringContent.AddHeader("Content-Type", $"{HttpConstants.ContentApplicationJson};{HttpConstants.Utf8}");

            var httpRequest = new HttpRequest(HttpMethod.POST, mUrl)
            {
                Content = stringContent
            };
            httpRequest.AddHeader("Authorization", "Bearer " + mBearerToken);
            httpRequest.AddHeader("Version", 1.ToString());
            httpRequest.AddHeader("SecApp-Environment-Token", mEnvironmentToken);

            return mHttpClient.Execute(httpRequest, CancellationToken.None);
        }
    }
}
