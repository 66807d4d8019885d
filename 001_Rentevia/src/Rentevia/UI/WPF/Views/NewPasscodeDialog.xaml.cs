/*
 * Passcode dialog code-behind that focuses the password box whenever it becomes visible.
 */
namespace Rentevia.UI.WPF.Views
{
   using Rentevia.UI.SecToolkit;
   using Rentevia.UI.ViewModels;
   using System.Windows;

   /// <summary>
   /// Interaction logic for NewPasscodeDialog.xaml
   /// </summary>
   public partial class NewPasscodeDialog : SecDialogBase
   {
      public NewPasscodeDialog()
      {
         InitializeComponent();

         // The handler runs on every show, not once, because hidden elements cannot take keyboard
         // focus.
         this.passwordBox.IsVisibleChanged += (sender, args) =>
         {
            var isVisible = (bool)args.NewValue;

            if (isVisible)
            {
               this.passwordBox.Focus();
            }
         };
      }
   }
}
