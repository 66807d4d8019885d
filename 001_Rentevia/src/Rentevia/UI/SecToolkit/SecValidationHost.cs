using System;
using System.Windows;
using System.Windows.Controls;

namespace Rentevia.UI.SecToolkit
{
    /// <summary>
    /// Template part of the toolkit's input boxes that shows the outcome of their validation: the
    /// error text and the "Valid"/"Invalid" visual state.
    /// </summary>
    public class SecValidationHost : ContentControl
    {
        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register(nameof(IsValid), typeof(bool), typeof(SecValidationHost), new PropertyMetadata(true));
        public static readonly DependencyProperty ValidationErrorTextProperty = DependencyProperty.Register(nameof(ValidationErrorText), typeof(string), typeof(SecValidationHost), new PropertyMetadata(null));

        static SecValidationHost()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SecValidationHost), new FrameworkPropertyMetadata(typeof(SecValidationHost)));
        }

        public SecValidationHost()
        {
            IsVisibleChanged += OnIsVisibleChanged;
        }

        /// <summary>
        /// Raised when the box should validate its current input again.
        /// </summary>
        public event EventHandler Revalidate;

        public bool RevalidateOnVisibleChanged { get; set; }

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public string ValidationErrorText
        {
            get { return (string)GetValue(ValidationErrorTextProperty); }
            set { SetValue(ValidationErrorTextProperty, value); }
        }

        /// <summary>
        /// Shows the result the validation handlers left in args; the state only changes when the
        /// result does, unless forceUpdateIcon asks for it.
        /// </summary>
        public void OnValidate(SecValidationEventArgs args, bool forceUpdateIcon)
        {
            bool changed = IsValid != args.Valid;
            IsValid = args.Valid;
            ValidationErrorText = args.Valid ? null : args.ValidationErrorText;

            if (changed || forceUpdateIcon)
            {
                VisualStateManager.GoToState(this, args.Valid ? "Valid" : "Invalid", false);
            }
        }

        /// <summary>
        /// Back to the neutral state, with no error shown.
        /// </summary>
        public void Reset()
        {
            IsValid = true;
            ValidationErrorText = null;
            VisualStateManager.GoToState(this, "Valid", false);
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (RevalidateOnVisibleChanged && (bool)e.NewValue)
            {
                Revalidate?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
