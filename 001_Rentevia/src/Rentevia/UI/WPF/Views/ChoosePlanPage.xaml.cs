/*
 * Registration wizard page that tells its listener whether Next may be enabled, based on whether
 * any of the three plan flags on the RegisterViewModel data context is set. AnyChecked recomputes
 * the stored flag and raises NextButtonEnabled. Loading the page, and each time it becomes
 * visible, re-raise the event with the stored value.
 */
namespace Rentevia.UI.WPF.Views
{
    using Rentevia.UI.ViewModels;
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ChoosePlanPage.xaml
    /// </summary>
    public partial class ChoosePlanPage : IRegisterPage
    {
        public event EventHandler<EnableNextButtonEventArgs> NextButtonEnabled;

        /// <summary>
        /// Starts false, so Next is reported disabled until AnyChecked runs with a view model
        /// present.
        /// </summary>
        bool _anyChecked;

        public ChoosePlanPage()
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
            return false;
        }

        void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // NewValue is an object; the as-cast yields null for a non-bool value, which is
            // ignored.
            var isVisible = args.NewValue as bool?;
            if (isVisible == null)
            {
                return;
            }

            if (isVisible.Value)
            {
                OnNextButtonEnabled();
            }
        }

        void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            OnNextButtonEnabled();
        }

        protected virtual void OnNextButtonEnabled()
        {
            // Copying the delegate to a local keeps an unsubscribe between the null check and the
            // call from causing a null invocation.
            var nextButtonEnabledChanged = NextButtonEnabled;
            nextButtonEnabledChanged?.Invoke(this, new EnableNextButtonEventArgs(_anyChecked));
        }

        private void AnyChecked(object sender, RoutedEventArgs e)
        {
            var registerViewModel = DataContext as RegisterViewModel;
            // Without a RegisterViewModel data context the stored flag is left unchanged and
            // nothing is raised.
            if (registerViewModel == null)
            {
                return;
            }

            // Reads the view model rather than the sender, so unchecking one plan is handled too;
            // e.g. free false, personal true, business false gives true.
            _anyChecked = registerViewModel.IsFreePlanChosen
                        || registerViewModel.IsPersonalPlanChosen
                        || registerViewModel.IsBusinessPlanChosen;

            OnNextButtonEnabled();
        }
    }
}
