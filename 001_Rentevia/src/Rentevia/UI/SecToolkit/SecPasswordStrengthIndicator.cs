/*
 * Shows how strong a password is by switching this control between named visual states. Setting
 * PasswordBox moves the PasswordChanged subscription from the old box to the new one. Each change
 * scores the new text with CalcPasswordScore and maps the score to a state. A blank password gives
 * Disabled, and scores from 0 to 100 give Weakest through Best in 20-point bands.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Rentevia.UI.SecToolkit
{
    public class SecPasswordStrengthIndicator : Control
    {
        /// <summary>
        /// Every change to this property runs OnPasswordBoxChanged, including changes made by
        /// bindings and XAML.
        /// </summary>
        public static readonly DependencyProperty PasswordBoxProperty = DependencyProperty.Register(nameof(PasswordBox), typeof (SecPasswordBox), typeof (SecPasswordStrengthIndicator), new PropertyMetadata(null, OnPasswordBoxChanged));

        static SecPasswordStrengthIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (SecPasswordStrengthIndicator), new FrameworkPropertyMetadata(typeof (SecPasswordStrengthIndicator)));
        }

        public SecPasswordBox PasswordBox
        {
            get { return (SecPasswordBox) GetValue(PasswordBoxProperty); }
            // WPF bindings and XAML set the dependency property directly and skip this setter, so
            // the handler is attached in OnPasswordBoxChanged, which every change runs.
            set { SetValue(PasswordBoxProperty, value); }
        }

        private static void OnPasswordBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var indicator = (SecPasswordStrengthIndicator) d;
            var oldPasswordBox = (SecPasswordBox) e.OldValue;

            if (oldPasswordBox != null)
            {
                // Detaching from the replaced box stops its later edits from still driving this
                // indicator.
                oldPasswordBox.PasswordChanged -= indicator.OnPasswordChanged;
            }

            var value = (SecPasswordBox) e.NewValue;

            if (value != null)
            {
                value.PasswordChanged += indicator.OnPasswordChanged;
            }
        }

        /// <summary>
        /// The bands map scores to states: -1 gives Disabled, 0 to 20 gives Weakest, 21 to 40 gives
        /// Weak, 41 to 60 gives Medium, 61 to 80 gives Good, and anything above 80 gives Best. For
        /// example, "Abc" scores 20 for mixed case alone, so it shows Weakest.
        /// </summary>
        private void OnPasswordChanged(object sender, SecPropertyChangedEventArgs<string> e)
        {
            var passwordScore = CalcPasswordScore(e.NewValue);

            if (passwordScore < 0)
            {
                VisualStateManager.GoToState(this, "Disabled", false);
            }
            else if (passwordScore >= 0 && passwordScore <= 20)
            {
                VisualStateManager.GoToState(this, "Weakest", false);
            }
            else if (passwordScore > 20 && passwordScore <= 40)
            {
                VisualStateManager.GoToState(this, "Weak", false);
            }
            else if (passwordScore > 40 && passwordScore <= 60)
            {
                VisualStateManager.GoToState(this, "Medium", false);
            }
            else if (passwordScore > 60 && passwordScore <= 80)
            {
                VisualStateManager.GoToState(this, "Good", false);
            }
            else
            {
                VisualStateManager.GoToState(this, "Best", false);
            }
        }

        /// <summary>
        /// Returns -1 for null, empty or whitespace-only text. Otherwise the score adds 20 for each
        /// of five checks that passes. Example: "Password1!" gets 20 for length 10, 20 for mixed
        /// case, 20 for a digit in non-numeric text and 20 for '!', but nothing for length, so it
        /// scores 80, which is Good.
        /// </summary>
        private static int CalcPasswordScore(string password)
        {
            var score = 0;

            if (string.IsNullOrWhiteSpace(password)) return -1;
            
            // length more than 4 gives ++
            if (password.Length > 4)
            {
                score += 20;
            }

            // contains lower and upper cases gives ++
            if (password.Any(char.IsUpper) && password.Any(char.IsLower))
            {
                score += 20;
            }

            // contains digits gives ++
            if (password.IndexOfAny(new[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' }) >= 0)
            {
                // no point for pure numeric password
                if (!int.TryParse(password, out _))
                {
                    score += 20;
                }
            }

            // contains special chars gives ++
            if (password.IndexOfAny(new[] { '.', '[', '!', '@', '#', '$', '%', '^', '&', '*', '?', '_', '~', '-', '(', ')', ',', ']', '\''}) >= 0)
            {
                score += 20;
            }

            // length more than 12 gives ++
            if (password.Length > 12)
            {
                score += 20;
            }

            if (score > 100) {
                score = 100;
            } else if (score < 0) {
                score = 0;
            }

            return score;
        }
    }
}
