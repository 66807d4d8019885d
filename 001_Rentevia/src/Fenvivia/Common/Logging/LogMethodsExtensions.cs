using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;

namespace Fenvivia.Common.Logging
{
    public static class LogMethodsExtensions
    {
        private static readonly JsonSerializerSettings sensitiveJsonSerializerSettings;

        /// <summary>
        /// Built once per process. Dates in logged results use Log.FileTimeFormat.
        /// </summary>
        static LogMethodsExtensions()
        {
            sensitiveJsonSerializerSettings = JsonSensitiveConverter.CreateSerializerSettings();
            sensitiveJsonSerializerSettings.DateFormatString = Log.FileTimeFormat;
        }

        /// <summary>
        /// Executes an action and logs execution time to the logfile, if logging is active.
        /// </summary>
        /// <param name="log">Log object to use.</param>
        /// <param name="getClassName">function that returns the name of current source class.</param>
        /// <param name="getMethodName">Function that returns the name of current source method.</param>
        /// <param name="getParameters">Function that returns the parameters of executed method.</param>
        /// <param name="action">Method to execute.</param>
        public static void Execute(this Log log, Func<string> getClassName, Func<string> getMethodName, Func<Dictionary<string, object>> getParameters, Action action)
        {
            Stopwatch duration = null;
            // The stopwatch exists only when logging is enabled at the start of the call.
            if (log.IsEnabled)
            {
                duration = new Stopwatch();
                duration.Start();
            }

            try
            {
                // The finally block logs even when the action throws, and the exception still
                // propagates.
                action.Invoke();
            }
            finally
            {
                if (log.IsEnabled)
                {
                    duration.Stop();
                    var parameters = getParameters?.Invoke();
                    // Values are formatted with ToString, not with the sensitive settings, so
                    // callers must pass values that are already masked.
                    var parametersString = parameters != null ? string.Join(", ", parameters.Select(a => $"{a.Key}={a.Value}")) : string.Empty;
                    log.Info($"{GetDurationValue(duration.Elapsed)} {getClassName()}.{getMethodName()}({parametersString})", null);
                }
            }
        }

        /// <summary>
        /// Executes an action that returns a value and logs execution time to the logfile, if logging is active.
        /// </summary>
        /// <typeparam name="T">Return type of the executed action.</typeparam>
        /// <param name="log">Log object to use.</param>
        /// <param name="getClassName">function that returns the name of current source class.</param>
        /// <param name="getMethodName">Function that returns the name of current source method.</param>
        /// <param name="getParameters">Function that returns the parameters of executed method.</param>
        /// <param name="action">Method to execute.</param>
        /// <param name="convertResult">Optional parameter that converts the returned value for the log output.</param>
        /// <returns>The value returned by the tested method.</returns>
        public static T Execute<T>(this Log log, Func<string> getClassName, Func<string> getMethodName, Func<Dictionary<string, object>> getParameters, Func<T> action, Func<T, object> convertResult = null)
        {
            Stopwatch duration = null;
            if (log.IsEnabled)
            {
                duration = new Stopwatch();
                duration.Start();
            }

            // If the action throws, default(T) is what gets converted and logged.
            var result = default(T);

            try
            {
                result = action.Invoke();
                return result;
            }
            finally
            {
                if (log.IsEnabled)
                {
                    duration.Stop();
                    var parameters = getParameters?.Invoke();
                    // Unlike the void overload, values here are wrapped in single quotes.
                    var parametersString = parameters != null ? string.Join(", ", parameters.Select(a => $"{a.Key}='{a.Value}'")) : string.Empty;
                    var resultForLog = convertResult != null ? convertResult.Invoke(result) : result;
                    // A null result logs nothing after "=>". Other results go through the
                    // sensitive serializer settings.
                    var resultString = resultForLog == null ? string.Empty : JsonConvert.SerializeObject(resultForLog, sensitiveJsonSerializerSettings);
                    log.Info($"{GetDurationValue(duration.Elapsed)} {getClassName()}.{getMethodName()}({parametersString}) => {resultString}", null);
                }
            }
        }

        /// <summary>
        /// Same format as LogFileEntry.DurationValue, e.g. 2.75 s gives "2 (00:00:02.7500000)".
        /// Zero gives null, which is interpolated as empty.
        /// </summary>
        public static string GetDurationValue(TimeSpan duration)
        {
            if (duration == default(TimeSpan))
            {
                return null;
            }

            return $"{(int)duration.TotalSeconds} ({duration})";
        }
    }
}
