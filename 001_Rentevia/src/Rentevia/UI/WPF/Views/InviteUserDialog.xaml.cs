/*
 * A message dialog that holds an Email value as a dependency property with a null default, so its
 * XAML can bind to or show the address.
 */
using System.Windows;
using Rentevia.UI.SecToolkit;

namespace Rentevia.UI.WPF.Views
{
    public partial class InviteUserDialog : SecMessageDialog
    {
        public static readonly DependencyProperty EmailProperty = DependencyProperty.Register("Email", typeof(string), typeof(InviteUserDialog), new PropertyMetadata(null));

        public InviteUserDialog()
        {
            this.InitializeComponent();
        }

        public string Email
        {
            get { return (string)GetValue(EmailProperty); }
            set { SetValue(EmailProperty, value); }
        }
    }
}
