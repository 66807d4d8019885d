/*
 * Reactive helpers. SubscribeCompleted subscribes while discarding every value. Log wraps a source
 * so that each subscription writes entries to the RX log for subscribe, each value, error,
 * completion and unsubscribe. Each entry is tagged with the caller's file and member and a
 * per-subscription number. Every event is forwarded to the observer unchanged after its log entry
 * is written.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Core.Rx
{
    public static class Extensions
    {
        /// <summary>
        /// Has no error handler, so under Rx's default behaviour an error from the source is
        /// rethrown. Use the overload below to handle it.
        /// </summary>
        public static IDisposable SubscribeCompleted<T>(this IObservable<T> observable, Action onCompleted)
        {
            return observable.Subscribe(_ => { }, onCompleted);
        }

        public static IDisposable SubscribeCompleted<T>(this IObservable<T> observable, Action<Exception> onError, Action onCompleted)
        {
            return observable.Subscribe(_ => { }, onError, onCompleted);
        }

        public static IObservable<TSource> Log<TSource>(this IObservable<TSource> source, string details = null, LogFileEntryType? logSeverity = null, [CallerFilePath] string className = "", [CallerMemberName] string callerMemberName = "", bool hideStreamValue = false)
        {
            // Captured by the closure and shared by every subscription to the returned observable,
            // so the first subscription is #1, the next #2, and so on.
            var subscriptionCount = 0;
            // Keeps only the text after the last separator in the caller's file path and appends
            // details if given, else the member name. For example, a path ending in Foo.cs with
            // member Load gives "Foo.cs line Load".
            var thread = (className.Split(Path.PathSeparatorChars, StringSplitOptions.RemoveEmptyEntries).LastOrDefault() ?? string.Empty) + " line " + (details ?? callerMemberName);
            return Observable.Create<TSource>(observer =>
            {
                var uniqueId = ++subscriptionCount;
                var log = new Action<string, object, LogFileEntryType, bool>((message, o, type, isFinishObserver) =>
                {
                    // Start and end entries log only the tag; value entries put the value in front
                    // of it. Format arguments are the value, tag, subscription number and event name.
                    var obj = isFinishObserver ? "\t\t{1} #{2} {3}" : "\tn='{0}' {1} #{2} {3}";
                    var exception = o as Exception;
                    // Only value entries are masked. If masking throws, a fixed placeholder is
                    // logged instead. The exception captured just above keeps the real error
                    // object.
                    if (hideStreamValue && !isFinishObserver)
                    {
                        try
                        {
                            o = o.ToObfuscatedString();
                        }
                        catch
                        {
                            o = "<failed to obfuscate value>";
                        }
                    }

                    // Makes a null value print as n='null'. Start and end entries ignore the value
                    // argument entirely.
                    if (!isFinishObserver && o == null)
                    {
                        o = "null";
                    }

                    // Warn maps to Warn, and Error and Fatal both map to Error. Everything else,
                    // including Verbose and FileOperationInfo, is logged at Info.
                    switch (type)
                    {
                        case LogFileEntryType.Warn:
                            Fenvivia.Common.Logging.Log.RX.Warn(string.Format(obj, o, thread, uniqueId, message), exception);
                            break;

                        case LogFileEntryType.Fatal:
                        case LogFileEntryType.Error:
                            Fenvivia.Common.Logging.Log.RX.Error(string.Format(obj, o, thread, uniqueId, message), exception);
                            break;

                        default:
                            Fenvivia.Common.Logging.Log.RX.Info(string.Format(obj, o, thread, uniqueId, message), exception);
                            break;
                    }
                });

                // Logged before subscribing to the source, so it comes before any values the
                // source emits synchronously.
                log.Invoke("Subscribe", null, LogFileEntryType.Info, true);

                // The level used for errors. If logSeverity is null, Info, FileOperationInfo or
                // Verbose, errors are raised to Warn. Any other level is used as given, so Error
                // stays Error.
                var severity = (new[] { LogFileEntryType.Info, LogFileEntryType.FileOperationInfo, LogFileEntryType.Verbose }
                    .Contains(logSeverity ?? LogFileEntryType.FileOperationInfo))
                    ? LogFileEntryType.Warn
                    : (logSeverity ?? LogFileEntryType.FileOperationInfo);
                var subscription = source.Subscribe(o =>
                {
                    // Values and completion use logSeverity, defaulting to Verbose, which the
                    // switch logs at Info.
                    log.Invoke("OnNext", o, logSeverity ?? LogFileEntryType.Verbose, false);
                    observer.OnNext(o);
                }, exception =>
                {
                    log.Invoke("OnException", exception, severity, false);
                    observer.OnError(exception);
                }, () =>
                {
                    log.Invoke("OnCompleted", null, logSeverity ?? LogFileEntryType.Verbose, false);
                    observer.OnCompleted();
                });

                // Logs Unsubscribe before disposing the source subscription.
                return () =>
                {
                    log.Invoke("Unsubscribe", null, LogFileEntryType.Info, true);
                    subscription.Dispose();
                };
            });
        }
    }
}
