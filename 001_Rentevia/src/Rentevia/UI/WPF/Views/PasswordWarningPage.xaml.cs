/*
 * Registration wizard page that enables Next only once the user ticks a check box accepting the
 * password warning. PasswordWarningAcceptChecked stores the check box state and raises
 * NextButtonEnabled. Loading the page, and each time it becomes visible, raise the event again
 * with the stored value, and Back is shown.
 */
namespace Rentevia.UI.WPF.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PasswordWarningPage.xaml
    /// </summary>
    public partial class PasswordWarningPage : IRegisterPage
    {
        public event EventHandler<EnableNextButtonEventArgs> NextButtonEnabled;

        /// <summary>
        /// False until the check box handler runs, so Next starts disabled.
        /// </summary>
        bool _isPasswordWarningAccepted;

        public PasswordWarningPage()
        {
            InitializeComponent();

            Loaded += OnLoaded;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        public bool IsNextButtonVisible()
        {
            return true;
        }

        public bool IsFinishButtonVisible()
        {
            return false;
        }

        public bool IsBackButtonVisible()
        {
            return true;
        }

        void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // NewValue is an object; a non-bool value gives null and is ignored.
            var isVisible = args.NewValue as bool?;
            if (isVisible == null)
            {
                return;
            }

            if (isVisible.Value)
            {
                OnNextButtonEnabledChanged();
            }
        }

        void OnNextButtonEnabledChanged()
        {
            // The local copy keeps an unsubscribe between the null check and the call from causing
            // a null invocation.
            var nextButtonEnabled = NextButtonEnabled;
            nextButtonEnabled?.Invoke(this, new EnableNextButtonEventArgs(_isPasswordWarningAccepted));
        }

        void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            OnNextButtonEnabledChanged();
        }

        private void PasswordWarningAcceptChecked(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            // A sender that is not a CheckBox, or an indeterminate null IsChecked, counts as not
            // accepted.
            _isPasswordWarningAccepted = cb?.IsChecked ?? false;
            OnNextButtonEnabledChanged();
        }
    }
}
