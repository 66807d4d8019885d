using Rentevia.Core;
using System;

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    ///     <para>Exception that signals the {com} bindings from WebView2 failed. Usually interrupted runtime installation.</para>
    /// </summary>
    /// <remarks>
    /// <see cref="NoRuntimeException"/> signals the WebView2 runtime is missing. This means an installation has to be performed.
    /// <see cref="IncompatibleRuntimeException"/> signals the WebView2 runtime is available but the version is to old (this is usually the case with the evergreen version on older Windows versions).
    /// <see cref="BrowserProccessFailedException"/> signals something went wrong with the runtime installation. Usually this is due
    /// an interrupted installation, but could have other causes.
    /// </remarks>
    public abstract class WebView2RuntimeRecoveryException : SecDetailedException
    {
        /// <summary>
        /// The constructor is protected so that only the specific recovery types exist. Callers can
        /// catch this base type to handle every runtime recovery case, and the inner exception is
        /// optional.
        /// </summary>
        protected WebView2RuntimeRecoveryException(Exception innerException = null) : base(innerException)
        {
        }
    }
}

namespace Rentevia.UI.WPF.BCApp
{
    /// <summary>
    /// No runtime: the same texts and download link as <see cref="NoWebView2RuntimeRecoveryException"/>.
    /// </summary>
    public sealed class NoRuntimeException : WebView2RuntimeRecoveryException
    {
        public NoRuntimeException(Exception innerException = null) : base(innerException)
        {
            HelpLink = NoWebView2RuntimeRecoveryException.HelpLink;
            Source = NoWebView2RuntimeRecoveryException.Source;
        }

        public override string Title => NoWebView2RuntimeRecoveryException.Title;

        public override string FailureReason => NoWebView2RuntimeRecoveryException.FailureReason;

        public override string RecoverySuggestion => NoWebView2RuntimeRecoveryException.RecoverySuggestion;
    }

    /// <summary>
    /// A runtime too old for the settings the app applies: the link explains the update.
    /// </summary>
    public sealed class IncompatibleRuntimeException : WebView2RuntimeRecoveryException
    {
        public IncompatibleRuntimeException()
        {
            HelpLink = Assets.Strings.Internals.Url_WebView2IncompatibilityLearnMore;
            Source = Assets.Strings.SecStrings.LAB_LearnMore;
        }

        public override string Title => NoWebView2RuntimeRecoveryException.Title;

        public override string FailureReason => Assets.Strings.SecStrings.MSG_WebView2RuntimeOutdatedRequiresUpdate;
    }

    /// <summary>
    /// A broken runtime installation: installing the runtime again repairs it.
    /// </summary>
    public sealed class BrowserProccessFailedException : WebView2RuntimeRecoveryException
    {
        public BrowserProccessFailedException()
        {
            HelpLink = NoWebView2RuntimeRecoveryException.HelpLink;
            Source = NoWebView2RuntimeRecoveryException.Source;
        }

        public override string Title => NoWebView2RuntimeRecoveryException.Title;

        public override string RecoverySuggestion => NoWebView2RuntimeRecoveryException.RecoverySuggestion;
    }
}
