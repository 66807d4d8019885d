using System;
using System.ComponentModel;
using System.Windows;
using Rentevia.UI.ViewModels;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Signs in to a storage provider's account in an embedded browser: the page the provider's
    /// sign-in starts at is loaded, and the redirect it ends at completes the linking.
    /// </summary>
    public partial class ProviderAuthWindow : BaseWindow
    {
        private readonly AuthenticatorType _storageType;
        private readonly string _uri;
        private readonly ProviderAuthWebViewViewModel _viewModel = new ProviderAuthWebViewViewModel();

        public ProviderAuthWindow(AuthenticatorType storageType, string uri, Action<BaseWindow> close)
        {
            InitializeComponent();
            SetCustomTitleBar(MainGrid, XYZTitleBarBorder);

            _storageType = storageType;
            _uri = uri;
            DataContext = _viewModel;
            _viewModel.CloseWindow = () => close(this);
            Loaded += OnLoaded;
        }

        public Func<string, bool> CheckUseRedirectUri { get; set; }

        public Func<string, string> UseRedirectUri { get; set; }

        /// <summary>
        /// Raised with the URL of the redirect that ends the provider's sign-in.
        /// </summary>
        public event Action<string> Completed;

        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            _viewModel.OnNavigatedTo(AuthenticateNavigationEventArgs.Create(
                _storageType,
                _uri,
                CheckUseRedirectUri ?? (url => true),
                UseRedirectUri ?? (url => url),
                url => Completed?.Invoke(url),
                () => { }));
            await _viewModel.InitWebView2Async(WebView);
        }

        protected override void OnClosingWindow(object sender, CancelEventArgs cancelEventArgs)
        {
            _viewModel.OnClosing(sender, cancelEventArgs);
            base.OnClosingWindow(sender, cancelEventArgs);
        }
    }
}
