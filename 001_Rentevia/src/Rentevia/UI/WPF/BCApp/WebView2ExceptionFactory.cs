using Rentevia.Assets.Strings;
using Rentevia.Core;
using Microsoft.Web.WebView2.Core;
using Fenvivia.Common.Http.Exceptions;
using System;
using static System.Environment;

namespace Rentevia.UI.WPF.BCApp
{
    public static class WebView2ExceptionFactory
    {
        /// <summary>
        /// This always returns an exception, with the status and navigation id added to Data by the
        /// finally block on every path.
        /// </summary>
        public static Exception Create(CoreWebView2NavigationCompletedEventArgs args)
        {
            // provide our BC 2 UI a generic exception (in case no better exception exists)
            Exception exception = new GenericBrowserLoadException(args.WebErrorStatus.ToString());
            
            try
            {
                // if WebView2 has network issues (host not reachable, name resolution failed, internet not reachable, timeout and so on)
                // throw a ServerNotAvailableException. This does not prevent the user from loading an offline page, such as the no internet
                // connection page. In this case the user starts Rentevia 2 and nevers complete the onboarding process:
                //                                      No internet connection
                //       Without throwing a ServerNotAvailableException               With throwing a ServerNotAvailableException
                // ┌─────────────┐    ┌──────────┐      ┌──────────────────┐    ┌─────────────┐    ┌──────────┐    ┌─────────────────┐
                // │Start App    ├───►│Onboarding│      │Onboarding        │    │Start App    ├───►│Onboarding│───►│Server Down page │
                // └─────────────┘    └────┬─────┘      │  ┌─────────────┐ │    └─────────────┘    └──────────┘    └─────────────────┘
                //                         │            │  │No Internet  │ │          
                // ┌─────────────┐         │            │  │connection   │ │    ┌─────────────┐    ┌──────────┐    ┌─────────────────┐
                // │Server Down  │◄────────┘            │  └─────────────┘ │    │Server Down  │◄───┤          │    │                 │
                // └─────────────┘                      └──────────────────┘    └─────────────┘    └──────────┘    └─────────────────┘
                if (args.WebErrorStatus == CoreWebView2WebErrorStatus.HostNameNotResolved ||
                    args.WebErrorStatus == CoreWebView2WebErrorStatus.Disconnected ||
                    args.WebErrorStatus == CoreWebView2WebErrorStatus.OperationCanceled ||
                    args.WebErrorStatus == CoreWebView2WebErrorStatus.ServerUnreachable ||
                    args.WebErrorStatus == CoreWebView2WebErrorStatus.Timeout ||
                    args.WebErrorStatus == CoreWebView2WebErrorStatus.ConnectionAborted ||
                    args.WebErrorStatus == CoreWebView2WebErrorStatus.ConnectionReset)
                {
                    // Connectivity failures map to ServerNotAvailableException so that the flow
                    // reaches the Server Down page instead of an offline page inside onboarding.
                    exception = new ServerNotAvailableException();
                    return exception;
                }

                // If TLS is intercepted (security software such as AV), one of the above errors can be thrown without an internet connection being present.
                // See B-8082 for more information.
                if (args.WebErrorStatus == CoreWebView2WebErrorStatus.CertificateCommonNameIsIncorrect ||
                    args.WebErrorStatus == CoreWebView2WebErrorStatus.CertificateExpired ||
                    args.WebErrorStatus == CoreWebView2WebErrorStatus.CertificateIsInvalid ||
                    args.WebErrorStatus == CoreWebView2WebErrorStatus.CertificateRevoked ||
                    args.WebErrorStatus == CoreWebView2WebErrorStatus.ClientCertificateContainsErrors)
                {
                    // Certificate failures become InvalidSSLException, whose message includes the
                    // raw status for diagnosis.
                    exception = DetermineTlsInterceptionReason(args.WebErrorStatus);
                    return exception;
                }
            
                return exception;
            }
            finally
            {
                // Data.Add throws on a duplicate key, so each new exception instance must receive
                // these keys exactly once.
                exception.Data.Add("CoreWebView2NavigationCompletedEventArgsStatus", args.WebErrorStatus);
                exception.Data.Add("CoreWebView2NavigationCompletedEventArgs_navigationId", args.NavigationId);
            }
        }

        private static Exception DetermineTlsInterceptionReason(CoreWebView2WebErrorStatus errorStatus)
        {
            // The message is the localized warning, followed by a blank line and then the enum
            // name of the status.
            return new InvalidSSLException($"{SecStrings.LAB_ThisIsNoSecureConnection}{NewLine}{NewLine}{errorStatus}");
        }

        /// <summary>
        /// This is the fallback type when no specific mapping matches, and its message is the
        /// WebErrorStatus name.
        /// </summary>
        public class GenericBrowserLoadException : Exception
        {
            public GenericBrowserLoadException(string message) : base(message)
            {
            }
        }
    }
}
