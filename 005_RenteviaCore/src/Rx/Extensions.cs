namespace Rentevia.Core.Rx
{
    using System;
    using System.Linq;
    using System.Reactive.Linq;
    using Rentevia.Core.Annotations;
    using Fenvivia.Common.Helpers;
    using Fenvivia.Common.Logging;
    using Path = Fenvivia.Common.IO.Path;

    public static class Extensions
    {
        /// <summary>Marks a thread as completed. An empty onNext action ensures that onError won't be called after onNext due to implementation.</summary>
        /// <param name="observable">A observable to observe.</param>
        /// <param name="onCompleted">A callback that is called either when onNext, onError or onComplete is called. A 'dispose' for the thread.</param>
        /// <typeparam name="T">User defined type.</typeparam>
        /// <returns>A subscription object.</returns>
        public static IDisposable SubscribeCompleted<T>(this IObservable<T> observable, Action onCompleted)
        {
            // Values are ignored and onCompleted runs only on completion. With no onError handler,
            // an error goes to the Rx default handler, which rethrows it.
            return observable.Subscribe(_ => { }, onCompleted);
        }

        /// <summary>Marks a thread as completed. An empty onNext action ensures that onError won't be called after onNext due to implementation.</summary>
        /// <param name="observable">A observable to observe.</param>
        /// <param name="onError">A callback that is called when onError is called.</param>
        /// <param name="onCompleted">A callback that is called either when onNext, onError or onComplete is called. A 'dispose' for the thread.</param>
        /// <typeparam name="T">User defined type.</typeparam>
        /// <returns>A subscription object.</returns>
        public static IDisposable SubscribeCompleted<T>(this IObservable<T> observable, Action<Exception> onError, Action onCompleted)
        {
            // Values are ignored, and at most one of onError or onCompleted runs for a
            // subscription.
            return observable.Subscribe(_ => { }, onError, onCompleted);
        }

        /// <summary>
        /// Wraps the source so that each subscriber logs its subscribe, every value, error or
        /// completion, and its unsubscribe. Each notification is forwarded unchanged after its
        /// entry is written. When details is given, it replaces the caller member name in the
        /// label.
        /// </summary>
        public static IObservable<TSource> Log<TSource>(this IObservable<TSource> source, [CanBeNull] string details = null, LogFileEntryType? logSeverity = null, [System.Runtime.CompilerServices.CallerFilePath] string className = "", [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = "", bool hideStreamValue = false)
        {
            // The label is the last segment of the caller's file path, after every "\Core" is
            // removed, joined by a dot to details or the member name. If no segment remains, the
            // class part is empty.
            var classAndMember = string.Format("{0}.{1}", className.Replace(@"\Core", string.Empty).Split(Path.PathSeparatorChars, StringSplitOptions.RemoveEmptyEntries).LastOrDefault() ?? string.Empty, details ?? callerMemberName);

            return Observable.Create<TSource>(obs =>
            {
                var subscriptionTraceId = 0;
                var log = new Action<string, object, LogFileEntryType, bool>((info, data, severity, buildup) =>
                {
                    var eventString = buildup ? "SUBSCRIBE" : "UNSUBSCRIBE";
                    var ex = data as Exception;

                    // Masking and the "NOTHING" placeholder apply only to value, error and
                    // completion entries. Subscribe and unsubscribe entries keep null data.
                    if (hideStreamValue && !buildup)
                    {
                        try
                        {
                            data = data.ToObfuscatedString();
                        }
                        catch
                        {
                            data = "ERROR";
                        }
                    }

                    if (!buildup)
                    {
                        data = data ?? "NOTHING";
                    }

                    // Only Error and FatalError log an attached exception at error level. The Info
                    // default still logs it as a warning.
                    switch (severity)
                    {
                        case LogFileEntryType.Error:
                        case LogFileEntryType.FatalError:
                            Fenvivia.Common.Logging.Log.RX.ErrorWithData(eventString, data, classAndMember, subscriptionTraceId, info);

                            if (ex != null)
                            {
                                Fenvivia.Common.Logging.Log.RX.Error(ex);
                            }

                            break;
                        case LogFileEntryType.Warning:
                            Fenvivia.Common.Logging.Log.RX.WarnWithData(eventString, data, classAndMember, subscriptionTraceId, info);

                            if (ex != null)
                            {
                                Fenvivia.Common.Logging.Log.RX.Warn(ex);
                            }

                            break;
                        default:
                            Fenvivia.Common.Logging.Log.RX.InfoWithData(eventString, data, classAndMember, subscriptionTraceId, info);

                            if (ex != null)
                            {
                                Fenvivia.Common.Logging.Log.RX.Warn(ex);
                            }

                            break;
                    }
                });

                // This is written once per subscriber, before the source is subscribed, so it
                // always comes before that subscriber's first value.
                log("SUBSCRIBED", null, LogFileEntryType.Info, true);

                var subscription = source.Do(
                    onNext: x =>
                    {
                        log("SUBSCRIBE", x, logSeverity ?? LogFileEntryType.Info, false);

                        obs.OnNext(x);
                    },
                    onError: ex =>
                    {
                        // An error uses logSeverity too, so without one it is logged at Info and
                        // its exception as a warning.
                        log("ERROR", ex, logSeverity ?? LogFileEntryType.Info, false);

                        obs.OnError(ex);
                    },
                    onCompleted: () =>
                    {
                        log("COMPLETE", null, logSeverity ?? LogFileEntryType.Info, false);

                        obs.OnCompleted();
                    })
                .Subscribe(_ => { }, _ => { });

                // Create also disposes this after the stream completes or errors, so UNSUBSCRIBED
                // is logged then as well.
                return () =>
                {
                    log("UNSUBSCRIBED", null, LogFileEntryType.Info, true);

                    subscription.Dispose();
                };
            });
        }
    }
}
