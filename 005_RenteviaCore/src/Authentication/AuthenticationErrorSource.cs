/*
 * Names two sources an authentication error can come from: Default or WebView.
 */
namespace Rentevia.Core.Authentication
{
    public enum AuthenticationErrorSource
    {
        Default,
        WebView
    }
}
