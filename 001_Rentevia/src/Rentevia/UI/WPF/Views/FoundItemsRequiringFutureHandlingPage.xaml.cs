/*
 * A bulk operation page that always shows both the OK and the Cancel button and labels OK with the
 * localized Continue string. Its layout comes from the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Interaction logic for FoundItemsRequiringFutureHandlingPage.xaml
    /// </summary>
    public partial class FoundItemsRequiringFutureHandlingPage : UserControl, IBulkOperationPage
    {
        public FoundItemsRequiringFutureHandlingPage()
        {
            InitializeComponent();
        }

        public bool IsOkVisible()
        {
            return true;
        }

        public bool IsCancelVisible()
        {
            return true;
        }

        public string OkButtonText()
        {
            return Rentevia.Assets.Strings.SecStrings.LAB_Continue;
        }
    }
}
