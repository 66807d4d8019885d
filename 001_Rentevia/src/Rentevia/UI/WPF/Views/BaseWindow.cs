using Rentevia.UI.ViewModels;
using Rentevia.UI.WPF.BCApp;
using Rentevia.UI.WPF.BCApp.Navigation;
using Rentevia.UI.WPF.Views.Common.Controls;
using Rentevia.UI.WPF.Views.Interfaces;
using Fenvivia.Common.Logging;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shell;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// base window class used to ease wpf construction
    /// </summary>
    public class BaseWindow : Window, INavigationReciever
    {
        /// <summary>
        /// hide close button property
        /// </summary>
        public static readonly DependencyProperty HideCloseButtonProperty =
            DependencyProperty.Register("HideCloseButton", typeof(bool), typeof(BaseWindow), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to CloseWindow, which hides the window; only Quit also ends the application.
        /// </summary>
        private CloseBehavior closeBehavior = CloseBehavior.CloseWindow;

        private readonly DesktopNavigationService navigationService = ServicesHolder.NavigationService;

        private CloseBehavior GetCloseBehavior()
        {
            return this.closeBehavior;
        }

        /// <summary>
        /// close behavior when closing window by close button
        /// </summary>
        protected CloseBehavior DefaultCloseBehavior
        {
            set
            {
                this.closeBehavior = value;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public BaseWindow()
        {
            // Every close goes through OnClosingWindow, which by default cancels it and hides the
            // window instead.
            this.Closing += this.OnClosingWindow;
            this.ShowActivated = true;
        }

        /// <summary>
        /// sets custome title bar for this window
        /// </summary>
        /// <param name="wrapperGrid"></param>
        /// <param name="wrapperBorder"></param>
        /// <param name="resizeMode"></param>
        protected void SetCustomTitleBar(
            Grid wrapperGrid,
            System.Windows.Controls.Border wrapperBorder,
            ResizeMode resizeMode = ResizeMode.CanResize)
        {
            //make window without default title bar
            this.WindowStyle = WindowStyle.None;

            //set resize mode
            this.ResizeMode = resizeMode;

            //set normal window color
            wrapperBorder.SetValue(StyleProperty, (Style)Application.Current.FindResource("normalBorderBrush"));

            //styling of bar
            WindowChrome.SetWindowChrome(this, new WindowChrome()
            {
                CaptionHeight = 32,
                ResizeBorderThickness = SystemParameters.WindowResizeBorderThickness
            });

            //add title
            var titleBar = new TitleBar(resizeMode, !this.HideCloseButton);
            // Row 0 is fixed at 32 to match the chrome CaptionHeight, so the title bar fills the
            // draggable area.
            wrapperGrid.RowDefinitions[0].Height = new GridLength(32);
            Grid.SetRow(titleBar, 0);
            wrapperGrid.Children.Add(titleBar);
        }

        /// <summary>
        /// Determines if close button is clicked and user wants to close this application.
        /// </summary>
        protected virtual void OnClosingWindow(object sender, CancelEventArgs cancelEventArgs)
        {
            // The close is always cancelled: the window is only hidden and can be shown again
            // through navigation.
            this.OnNavigatedFrom();
            cancelEventArgs.Cancel = true;
            // Only the Quit behavior, set through Close(CloseBehavior), hands off to navigation to
            // end the application.
            if (this.GetCloseBehavior() == CloseBehavior.Quit)
            {
                this.navigationService.NavigateTo(NavigationTarget.Quit);
            }
        }

        #region INavigationReciever

        /// <summary>
        /// <see cref="INavigationReciever.Show"/>
        /// </summary>
        public virtual void Show(SecNavigationEventArgs args)
        {
            Log.Navigation.Info("Showing window " + this);
            var vm = this.DataContext as BaseViewModel;
            if(vm != null)
            {
                vm.OnNavigatedTo(args);
            }

            // Topmost is turned on briefly so the window comes to the front, then turned off again
            // so it does not stay above others.
            this.Topmost = true;
            if(this.WindowState == WindowState.Minimized)
            {
                this.WindowState = WindowState.Normal;
            }

            if(!this.IsVisible)
            {
                // Calls the parameterless Window.Show, not this overload, so there is no
                // recursion.
                Show();
            }

            this.Topmost = false;
        }

        /// <summary>
        /// <see cref="INavigationReciever.OnNavigatedFrom"/>
        /// </summary>
        public virtual void OnNavigatedFrom()
        {
            Log.Navigation.Info("Hiding window " + this);
            var vm = this.DataContext as BaseViewModel;
            if (vm != null)
            {
                vm.OnNavigatedFrom();
            }

            // Hiding an already hidden window is skipped; the view model is told either way.
            if(this.IsVisible)
            {
                Hide();
            }
        }

        #endregion

        /// <summary>
        /// Closes the window
        /// </summary>
        /// <param name="closeBehavior">the closing behavior</param>
        public void Close(CloseBehavior closeBehavior)
        {
            // The behavior set here stays for later closes through the close button too.
            this.DefaultCloseBehavior = closeBehavior;
            Close();
        }

        /// <summary>
        /// Gets hide close button property
        /// </summary>
        public bool HideCloseButton
        {
            get
            {
                return (bool)GetValue(HideCloseButtonProperty);
            }
            set
            {
                SetValue(HideCloseButtonProperty, value);
            }
        }
    }
}
