using System.Windows;

namespace Rentevia.UI.WPF
{
    /// <summary>
    /// The WPF application of Rentevia.exe.
    /// </summary>
    public partial class App : Application
    {
    }
}
