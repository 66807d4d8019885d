/*
 * Code-behind for a restart-required message dialog built on SecMessageDialog; it only loads its
 * XAML.
 */
namespace Rentevia.UI.WPF.Views
{
  using Rentevia.UI.SecToolkit;
  using System.Windows;

  // <summary>
  // Interaction logic for RestartRenteviaToChangeEffectDialog.xaml
  // </summary>
  public partial class RestartRenteviaToChangeEffectDialog : SecMessageDialog
  {
    public RestartRenteviaToChangeEffectDialog()
    {
      InitializeComponent();
    }
  }
}
