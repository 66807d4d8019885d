/*
 * Toast user control whose code-behind only loads its XAML layout.
 */
namespace Rentevia.UI.WPF.Views
{
  using System.Windows.Controls;

  public partial class SecToast : UserControl
  {
    public SecToast()
    {
      InitializeComponent();
    }
  }
}
