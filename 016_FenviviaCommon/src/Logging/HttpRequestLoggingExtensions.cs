using Rentevia.Core.Annotations;
using Fenvivia.Common.Http;
using System;

namespace Fenvivia.Common.Logging
{
    public static class HttpRequestLoggingExtensions
    {
        public static void LogRequest([NotNull] this Log log, [CanBeNull] HttpRequest request)
        {
            if (!log.IsEnabled)
            {
                return;
            }

            log.Info(GenerateLogInput(request, false));
        }

        public static void LogException([NotNull] this Log log, Exception exception, HttpRequest request)
        {
            if (!log.IsEnabled)
            {
                return;
            }

            log.ErrorWithData($"{Environment.NewLine}{Log.ExceptionToString(exception)}", GenerateLogInput(request, true));
        }

        public static void LogResponse([NotNull] this Log log, [CanBeNull] HttpResponse response, HttpRequest request)
        {
            if (!log.IsEnabled)
            {
                return;
            }

            // A null response is logged as the placeholder through the null-conditional call
            // instead of throwing.
            log.InfoWithData($"{Environment.NewLine}{response?.ToObfuscatedString() ?? "<http response was null>"}", GenerateLogInput(request, true));
        }

        [NotNull]
        private static string GenerateLogInput([CanBeNull] HttpRequest request, bool includeBody)
        {
            var requestLogInput = request == null ? "<http request was null>" : request.ToObfuscatedString();
            // includeBody only changes the label. For a null request with includeBody true, the
            // result is "Request and data:", a newline, then "<http request was null>".
            var logInput = $"{(includeBody ? "Request and data" : "Request")}:{Environment.NewLine}{requestLogInput}";
            return logInput;
        }
    }
}
