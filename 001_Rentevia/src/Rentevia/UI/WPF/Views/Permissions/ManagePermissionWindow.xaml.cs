namespace Rentevia.UI.WPF.Views.Permissions
{
   using Rentevia.UI.ViewModels;
   using System.Windows;

   /// <summary>
   /// The window where the owner of an encrypted item grants users and groups access to it; the
   /// navigation to ManagePermission shows it.
   /// </summary>
   public partial class ManagePermissionWindow : BaseWindow
   {
      public ManagePermissionWindow()
      {
         this.InitializeComponent();

         this.DataContext = new ManagePermissionViewModel();
         this.SetCustomTitleBar(this.TitleBar, this.sizableTitleBarBorder, ResizeMode.CanResize);
      }
   }
}
