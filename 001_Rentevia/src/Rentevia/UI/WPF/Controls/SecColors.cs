namespace Rentevia.UI.WPF.Controls
{
    /// <summary>
    /// The keys of the app's colour brushes (in SecToolkit.xaml).
    /// </summary>
    public static class SecColors
    {
        public const string SECPrimaryBrush = "SECPrimaryBrush";

        public const string SECSillverB = "SECSillverB";
    }
}
