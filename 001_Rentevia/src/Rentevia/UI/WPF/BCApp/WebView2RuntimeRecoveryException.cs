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
