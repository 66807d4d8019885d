/*
 * Access-denied window code-behind: after the XAML loads, it binds a new AccessDeniedViewModel and
 * installs the custom, resizable title bar.
 */
namespace Rentevia.UI.WPF.Views.Permissions
{
   using Rentevia.UI.ViewModels;
   using System.Windows;
   using System.Windows.Input;

   /// <summary>
   /// Interaction logic for AccessDeniedWindow.xaml.
   /// </summary>
   public partial class AccessDeniedWindow : BaseWindow
   {
      public AccessDeniedWindow()
      {
         this.InitializeComponent();

         this.DataContext = new AccessDeniedViewModel();
         // This must run after InitializeComponent, since TitleBar and sizableTitleBarBorder are
         // created by the XAML.
         this.SetCustomTitleBar(this.TitleBar, this.sizableTitleBarBorder, ResizeMode.CanResize);
      }

      private void CloseCommandHandler(object sender, ExecutedRoutedEventArgs e)
      {
         this.Close();
      }
   }
}
