/*
 * Security settings page code-behind on BaseUserControl; it only loads its XAML, with no extra
 * logic.
 */
namespace Rentevia.UI.WPF.Views
{
   using Rentevia.UI.ViewModels;

   /// <summary>
   /// Interaction logic for SecuritySettingsPage.xaml.
   /// </summary>
   public partial class SecuritySettingsPage : BaseUserControl
   {
      public SecuritySettingsPage()
      {
         this.InitializeComponent();
      }
   }
}
