using System;
using Rentevia.Assets.Strings;

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// Signals that the WebView2 runtime is not installed; the user is sent to the runtime's download page.
    /// </summary>
    public class NoRuntimeException : WebView2RuntimeRecoveryException
    {
        public NoRuntimeException(Exception innerException = null) : base(innerException)
        {
            HelpLink = Internals.Url_WebView2RuntimeDownloadLink;
            Source = SecStrings.LAB_Download;
        }

        public override string Title => SecStrings.LAB_RequiredComponentMissing;

        public override string FailureReason => SecStrings.MSG_WebView2RuntimeNotInstalled;

        public override string RecoverySuggestion => SecStrings.MSG_DownloadInstallWebView2RuntimeTryAgain;
    }
}
