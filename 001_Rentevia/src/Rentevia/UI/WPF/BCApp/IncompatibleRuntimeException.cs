using System;
using Rentevia.Assets.Strings;

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// Signals that the installed WebView2 runtime is too old; the user is sent to the runtime's download page.
    /// </summary>
    public class IncompatibleRuntimeException : WebView2RuntimeRecoveryException
    {
        public IncompatibleRuntimeException(Exception innerException = null) : base(innerException)
        {
            HelpLink = Internals.Url_WebView2RuntimeDownloadLink;
            Source = SecStrings.LAB_Download;
        }

        public override string Title => SecStrings.LAB_RequiredComponentMissing;

        public override string FailureReason => SecStrings.MSG_WebView2RuntimeOutdatedRequiresUpdate;

        public override string RecoverySuggestion => SecStrings.MSG_DownloadInstallWebView2RuntimeTryAgain;
    }
}
