/*
 * Sets CefSharp browsers to a fully transparent background (alpha 0) and a windowless frame rate
 * of 60.
 */
using CefSharp;

namespace Rentevia.UI.WPF
{
	public sealed class CefBrowserSettings : BrowserSettings
	{
		public CefBrowserSettings()
		{
			BackgroundColor = Cef.ColorSetARGB(0, 255, 255, 255);
			WindowlessFrameRate = 60;
		}
	}
}
