/*
 * A view model for a toast notification that switches between five styles (success, error,
 * information, warning, tip) through its Display methods. Each Display call first resets the text
 * and the five show/hide flags through Clear. It then sets a URL-decoded icon path, two brushes
 * and a left/right background color pair, writes the text, and raises either ShowAnimation or Show
 * through ShowToast. The flags are plain bindable booleans, and CloseCommand and MouseDownCommand
 * choose which flag to raise next from the ones already set. SecondLineVisible is derived from
 * SecondLineText and re-announced from the class's own PropertyChanged handler.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common.Helpers;
using System;
using System.ComponentModel;
using System.Net;
using System.Windows;
using System.Windows.Media;

namespace Rentevia.UI.ViewModels
{
    public class SecToastViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts in the success style so every bound color, brush and icon has a value before any
        /// Display call; no text is set and no show flag is raised here.
        /// </summary>
        public SecToastViewModel()
        {
            var iconBytes = WebUtility.UrlDecode(Assets.Strings.Internals.SecInfoSuccessUrlEncoded);
            IconPath = iconBytes;
            BorderBrush = new SolidColorBrush(ToastSuccessBorderColor);
            ForegroundBrush = new SolidColorBrush(ToastSuccessForegroudColor);
            LeftBackgroundColor = ToastSucessBackgroundColor1;
            RightBackgroundColor = ToastSuccessBackgroundColor2;

            Close = new RelayCommand(CloseCommand);
            MouseDown = new RelayCommand(MouseDownCommand);
            // Listening to its own PropertyChanged lets SecondLineVisible follow SecondLineText
            // without the SecondLineText setter raising it.
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Each toast kind has a left and right background color, a border color and a foreground
        /// color. FromArgb takes alpha first, so this success border with alpha 0 is fully
        /// transparent, while FromRgb on the error backgrounds gives alpha 255.
        /// </summary>
        public static readonly Color ToastSucessBackgroundColor1 = Color.FromArgb(255, 0, 138, 46);
        public static readonly Color ToastSuccessBackgroundColor2 = Color.FromArgb(255, 0, 138, 46);
        public static readonly Color ToastSuccessBorderColor = Color.FromArgb(0, 172, 204, 93);
        public static readonly Color ToastSuccessForegroudColor = Color.FromArgb(255, 255, 255, 255);

        public static readonly Color ToastErrorBackgroundColor1 = Color.FromRgb(220, 78, 77);
        public static readonly Color ToastErrorBackgroundColor2 = Color.FromRgb(220, 78, 77);
        public static readonly Color ToastErrorBorderColor = Color.FromArgb(255, 220, 78, 77);
        public static readonly Color ToastErrorForegroudColor = Color.FromArgb(255, 255, 255, 255);

        public static readonly Color ToastInformationBackgroundColor1 = Color.FromArgb(255, 153, 226, 235);
        public static readonly Color ToastInformationBackgroundColor2 = Color.FromArgb(255, 121, 198, 205);
        public static readonly Color ToastInformationBorderColor = Color.FromArgb(255, 105, 192, 202);
        public static readonly Color ToastInformationForegroudColor = Color.FromArgb(255, 20, 141, 152);

        public static readonly Color ToastWarningBackgroundColor1 = Color.FromArgb(255, 255, 213, 127);
        public static readonly Color ToastWarningBackgroundColor2 = Color.FromArgb(255, 255, 165, 86);
        public static readonly Color ToastWarningBorderColor = Color.FromArgb(255, 249, 181, 22);
        public static readonly Color ToastWarningForegroudColor = Color.FromArgb(255, 194, 114, 27);

        public static readonly Color ToastTipBackgroundColor1 = Color.FromArgb(255, 255, 237, 207);
        public static readonly Color ToastTipBackgroundColor2 = Color.FromArgb(255, 248, 214, 158);
        public static readonly Color ToastTipBorderColor = Color.FromArgb(255, 230, 185, 111);
        public static readonly Color ToastTipForegroudColor = Color.FromArgb(255, 177, 128, 47);

        /// <summary>
        /// MvvmLight's Set stores the value and raises PropertyChanged only when it differs from
        /// the stored one.
        /// </summary>
        public Color LeftBackgroundColor { get { return leftBackgroundColor; } set { Set(() => LeftBackgroundColor, ref leftBackgroundColor, value); } }
        public Color RightBackgroundColor { get { return rightBackgroundColor; } set { Set(() => RightBackgroundColor, ref rightBackgroundColor, value); } }

        public SolidColorBrush BorderBrush { get { return borderBrush; } set { Set(() => BorderBrush, ref borderBrush, value); } }
        public SolidColorBrush ForegroundBrush { get { return foregroundBrush; } set { Set(() => ForegroundBrush, ref foregroundBrush, value); } }

        public string IconPath { get { return iconPath; } set { Set(() => IconPath, ref iconPath, value); } }

        public string FirstLineText { get { return firstLineText; } set { Set(() => FirstLineText, ref firstLineText, value); } }
        public string SecondLineText { get { return secondLineText; } set { Set(() => SecondLineText, ref secondLineText, value); } }

        /// <summary>
        /// The three animation flags belong to auto-hide toasts and Show/Hide to toasts that stay
        /// up; Clear resets all five before each new toast.
        /// </summary>
        public bool ShowAnimation { get { return showAnimation; } set { Set(() => ShowAnimation, ref showAnimation, value); } }
        public bool HideAnimation { get { return hideAnimation; } set { Set(() => HideAnimation, ref hideAnimation, value); } }
        public bool StopAnimation { get { return stopAnimation; } set { Set(() => StopAnimation, ref stopAnimation, value); } }

        public bool Show { get { return show; } set { Set(() => Show, ref show, value); } }
        public bool Hide { get { return hide; } set { Set(() => Hide, ref hide, value); } }

        public RelayCommand Close { get; set; }
        public RelayCommand MouseDown { get; set; }

        public Visibility SecondLineVisible
        {
            get
            {
                // IsNullOrEmpty is used, so whitespace-only text still counts as visible; only
                // null or empty collapses the line.
                return string.IsNullOrEmpty(SecondLineText) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Null, empty or whitespace text returns before Clear, so the current toast and its flags
        /// stay exactly as they are.
        /// </summary>
        public void DisplaySuccess(string text, bool autoHide = true)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            // Resetting first keeps the previous second line from carrying over. Because Set only
            // notifies on change, a repeat toast still raises a fresh change: ShowAnimation goes
            // true, then false here, then true again, giving two notifications.
            Clear();

            var iconBytes = WebUtility.UrlDecode(Assets.Strings.Internals.SecInfoSuccessUrlEncoded);
            IconPath = iconBytes;
            BorderBrush = new SolidColorBrush(ToastSuccessBorderColor);
            ForegroundBrush = new SolidColorBrush(ToastSuccessForegroudColor);
            LeftBackgroundColor = ToastSucessBackgroundColor1;
            RightBackgroundColor = ToastSuccessBackgroundColor2;

            FirstLineText = text;
            ShowToast(autoHide);
        }

        public void DisplayException(string title, string message, bool autoHide = true)
        {
            // Only a blank title aborts; a null or empty message just leaves the second line empty
            // from Clear, so SecondLineVisible stays Collapsed.
            if (string.IsNullOrWhiteSpace(title))
            {
                return;
            }

            Clear();

            var iconBytes = WebUtility.UrlDecode(Assets.Strings.Internals.SecInfoErrorUrlEncoded);
            IconPath = iconBytes;
            BorderBrush = new SolidColorBrush(ToastErrorBorderColor);
            ForegroundBrush = new SolidColorBrush(ToastErrorForegroudColor);
            LeftBackgroundColor = ToastErrorBackgroundColor1;
            RightBackgroundColor = ToastErrorBackgroundColor2;

            // Upper-cased with the culture from EnvironmentUtils.CurrentCulture, e.g. "Login
            // failed" becomes "LOGIN FAILED" under an English culture.
            FirstLineText = title.ToUpper(EnvironmentUtils.CurrentCulture);

            if (!string.IsNullOrEmpty(message))
            {
                SecondLineText = message;
            }

            ShowToast(autoHide);
        }

        public void DisplayException(string title, Exception exception, bool autoHide = true)
        {
            // A null exception yields a null message through ?., so only the title line is shown.
            DisplayException(title, exception?.Message, autoHide);
        }

        /// <summary>
        /// There is no blank-text check here, unlike DisplaySuccess: null or empty text still
        /// clears and shows a toast with an empty first line.
        /// </summary>
        public void DisplayInformation(string text, bool autoHide = true)
        {
            Clear();

            var iconBytes = WebUtility.UrlDecode(Assets.Strings.Internals.SecInfoInformationUrlEncoded);
            IconPath = iconBytes;
            BorderBrush = new SolidColorBrush(ToastInformationBorderColor);
            ForegroundBrush = new SolidColorBrush(ToastInformationForegroudColor);
            LeftBackgroundColor = ToastInformationBackgroundColor1;
            RightBackgroundColor = ToastInformationBackgroundColor2;

            FirstLineText = text;
            ShowToast(autoHide);
        }

        public void DisplayWarning(string text, bool autoHide = true)
        {
            Clear();

            var iconBytes = WebUtility.UrlDecode(Assets.Strings.Internals.SecInfoWarningUrlEncoded);
            IconPath = iconBytes;
            BorderBrush = new SolidColorBrush(ToastWarningBorderColor);
            ForegroundBrush = new SolidColorBrush(ToastWarningForegroudColor);
            LeftBackgroundColor = ToastWarningBackgroundColor1;
            RightBackgroundColor = ToastWarningBackgroundColor2;

            FirstLineText = text;
            ShowToast(autoHide);
        }

        public void DisplayTip(string text, bool autoHide = true)
        {
            Clear();

            var iconBytes = WebUtility.UrlDecode(Assets.Strings.Internals.SecInfoTipUrlEncoded);
            IconPath = iconBytes;
            BorderBrush = new SolidColorBrush(ToastTipBorderColor);
            ForegroundBrush = new SolidColorBrush(ToastTipForegroudColor);
            LeftBackgroundColor = ToastTipBackgroundColor1;
            RightBackgroundColor = ToastTipBackgroundColor2;

            FirstLineText = text;
            ShowToast(autoHide);
        }

        /// <summary>
        /// With autoHide the toast is raised through ShowAnimation; otherwise it is raised through
        /// Show and stays until closed.
        /// </summary>
        private void ShowToast(bool autoHide)
        {
            if (autoHide)
            {
                ShowAnimation = true;
            }
            else
            {
                Show = true;
            }
        }

        private void Clear()
        {
            FirstLineText = string.Empty;
            SecondLineText = string.Empty;

            ShowAnimation = false;
            HideAnimation = false;
            StopAnimation = false;

            Show = false;
            Hide = false;
        }

        private void CloseCommand()
        {
            // A toast raised with Show, or one whose animation was stopped by a mouse press, is
            // closed through Hide. After a press, ShowAnimation and StopAnimation are both true,
            // so both branches run and both Hide and HideAnimation are set.
            if (Show || StopAnimation)
            {
                Hide = true;
            }

            // A toast still in its auto-hide animation is closed through HideAnimation instead.
            if (ShowAnimation)
            {
                HideAnimation = true;
            }
        }

        private void MouseDownCommand()
        {
            // This only acts on auto-hide toasts; for a toast raised with Show it does nothing.
            if (ShowAnimation)
            {
                StopAnimation = true;
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // GetPropertyName takes the name from the expression, so renaming SecondLineText keeps
            // this comparison in step.
            if (e.PropertyName == GetPropertyName(() => SecondLineText))
            {
                RaisePropertyChanged(() => SecondLineVisible);
            }
        }

        private SolidColorBrush borderBrush;
        private string firstLineText;
        private SolidColorBrush foregroundBrush;
        private bool hide;
        private bool hideAnimation;
        private string iconPath;
        private Color leftBackgroundColor;
        private Color rightBackgroundColor;
        private string secondLineText;
        private bool show;
        private bool showAnimation;
        private bool stopAnimation;
    }
}
