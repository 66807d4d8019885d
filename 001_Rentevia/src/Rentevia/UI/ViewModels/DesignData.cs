using System.ComponentModel;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Sample data for the XAML designer. IsInDesignMode is true only while a designer hosts the
    /// views.
    /// </summary>
    public static partial class DesignData
    {
        public static bool IsInDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;
    }
}
