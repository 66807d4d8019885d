using Newtonsoft.Json;
using Fenvivia.Common.Http;
using System;

namespace Fenvivia.Common.Logging
{
    public static class HttpRequestLoggingExtensions
    {
        public static void LogRequest(this Log log, HttpRequest request)
        {
            if (!log.IsEnabled)
            {
                return;
            }

            log.Info(GetLogs(request, false), null);
        }

        public static void LogException(this Log log, Exception exception, HttpRequest request)
        {
            if (!log.IsEnabled)
            {
                return;
            }

            log.Error("Exception for request", new { request = GetLogs(request, true), exception });
        }

        public static void LogResponse(this Log log, HttpResponse response, HttpRequest request)
        {
            if (!log.IsEnabled)
            {
                return;
            }

            // The response text goes in the message, and the request block is passed as the data
            // argument.
            log.Info("Response" + Environment.NewLine + (response is null ? "null" : response.ToObfuscatedString()), GetLogs(request, true));
        }

        /// <summary>
        /// The flag only picks the heading: true gives Request for query, false gives Request, each
        /// followed by a line break and the request text.
        /// </summary>
        private static string GetLogs(HttpRequest httpRequest, bool appendNewLine)
        {
            var request = httpRequest is null ? "null" : httpRequest.ToObfuscatedString();
            var result = (appendNewLine ? "Request for query" : "Request") + Environment.NewLine + request;
            return result;
        }
    }
}
