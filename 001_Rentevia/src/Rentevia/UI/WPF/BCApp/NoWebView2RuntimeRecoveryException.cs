/*
 * Wraps a missing WebView2 runtime error in a detailed exception that carries a localized title,
 * reason, recovery hint, download link and download label.
 */
using Rentevia.Core;

using Microsoft.Web.WebView2.Core;
using Rentevia.Assets.Strings;
namespace Rentevia.UI.WPF.BCApp
{
    public class NoWebView2RuntimeRecoveryException : SecDetailedException
    {
       
        public NoWebView2RuntimeRecoveryException(WebView2RuntimeNotFoundException inner) : base(Title, FailureReason, RecoverySuggestion, inner)
        {
            // These simple names resolve to this class's static fields, which hide the inherited
            // properties, so the inherited HelpLink gets the download link and Source gets the
            // download label.
            base.HelpLink = HelpLink;
            base.Source = Source;
        }

        public static readonly string Title = SecStrings.LAB_RequiredComponentMissing;

        public static readonly string FailureReason = SecStrings.MSG_WebView2RuntimeNotInstalled;

        public static readonly string RecoverySuggestion = SecStrings.MSG_DownloadInstallWebView2RuntimeTryAgain;
        public static readonly string HelpLink = Assets.Strings.Internals.Url_WebView2RuntimeDownloadLink;
        public static readonly string Source = SecStrings.LAB_Download;
    }
}
