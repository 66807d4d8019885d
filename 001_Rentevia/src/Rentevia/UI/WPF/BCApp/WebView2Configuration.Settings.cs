using System;
using System.Collections.Generic;
using Microsoft.Web.WebView2.Core;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.BCApp
{
    public static partial class WebView2Configuration
    {
        private sealed partial class WebView2Settings
        {
            private readonly List<Action<CoreWebView2>> deferred = new List<Action<CoreWebView2>>();

            public void Defer(Action<CoreWebView2Settings> setting)
            {
                deferred.Add(core => setting(core.Settings));
            }

            /// <summary>
            /// For what is set on the browser itself, such as its events.
            /// </summary>
            public void DeferAsync(Action<CoreWebView2> action)
            {
                deferred.Add(action);
            }

            /// <summary>
            /// Applies the queued settings in order. A setting that the installed runtime does not
            /// know (too old) is skipped and makes the result true.
            /// </summary>
            public bool SyncState()
            {
                foreach (var apply in deferred)
                {
                    try
                    {
                        apply(webView2.CoreWebView2);
                    }
                    catch (NotImplementedException exception)
                    {
                        Log.Browser.Warn("WebView2 setting not supported by the runtime", exception);
                        hasFailed = true;
                    }
                }

                deferred.Clear();
                return hasFailed;
            }
        }
    }
}
