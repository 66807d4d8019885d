using System;
using System.Collections.Generic;
using Microsoft.Web.WebView2.Core;
using Fenvivia.Common.Logging;

#nullable enable

namespace Rentevia.UI.WPF.BCApp
{
    public static partial class WebView2Configuration
    {
        /// <summary>
        /// Queues the settings of one <see cref="Microsoft.Web.WebView2.Wpf.WebView2"/> and applies them in order by
        /// <see cref="SyncState"/>; a setting the installed runtime does not know marks the sync as failed.
        /// </summary>
        private sealed partial class WebView2Settings
        {
            private readonly List<Action<CoreWebView2>> deferred = new List<Action<CoreWebView2>>();

            public void Defer(Action<CoreWebView2Settings> setting)
            {
                deferred.Add(core => setting(core.Settings));
            }

            public void DeferAsync(Action<CoreWebView2> setting)
            {
                deferred.Add(setting);
            }

            /// <summary>
            /// Applies the queued settings; returns true when one of them failed (the runtime is too old for it).
            /// </summary>
            public bool SyncState()
            {
                foreach (var setting in deferred)
                {
                    try
                    {
                        setting(webView2.CoreWebView2);
                    }
                    catch (Exception exception)
                    {
                        Log.Browser.Warn("Could not apply a WebView2 setting", exception);
                        hasFailed = true;
                    }
                }
                deferred.Clear();
                return hasFailed;
            }
        }
    }
}
