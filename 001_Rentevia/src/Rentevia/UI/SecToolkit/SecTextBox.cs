/*
 * Extends TextBox with a watermark shown while the text is empty and with validation on each text
 * change. Overriding the Text metadata routes every change through Validate. Validate toggles the
 * watermark, raises ValidateText so subscribers can judge the text, and then hands the same args
 * to the ValidationHost found in the template. Validation runs only when there is at least one
 * subscriber and the template supplied a host. The host can ask for the current text to be checked
 * again through Revalidate, and it is reset whenever the box becomes visible.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rentevia.UI.SecToolkit
{
    public class SecTextBox : TextBox
    {
        /// <summary>
        /// This is the backing delegate for ValidateText. Callers copy it to a local before
        /// checking it and invoking it, so a concurrent remove cannot null it in between.
        /// </summary>
        private EventHandler<SecTextBoxValidationEventArgs> _validateText;
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(nameof(Watermark), typeof(string), typeof(SecTextBox), new PropertyMetadata(null));
        public static readonly DependencyProperty RevalidateOnVisibleChangedProperty = DependencyProperty.Register(nameof(RevalidateOnVisibleChanged), typeof(bool), typeof(SecTextBox), new PropertyMetadata(false));
        /// <summary>
        /// Stays null until OnApplyTemplate runs, and also when the template has no part named
        /// "ValidationHost".
        /// </summary>
        public SecValidationHost ValidationHost;
        private TextBlock _watermark;

        public event EventHandler<SecTextBoxValidationEventArgs> ValidateText
        {
            add
            {
                // Reads the current delegate, builds a combined one and swaps it in only if the
                // field still holds what was read. If the field changed, it retries with the fresh
                // value, so concurrent subscriptions never overwrite each other.
                EventHandler<SecTextBoxValidationEventArgs> eventHandler = _validateText;
                EventHandler<SecTextBoxValidationEventArgs> comparand;

                do
                {
                    comparand = eventHandler;

                    var newEventHandler = (EventHandler<SecTextBoxValidationEventArgs>) Delegate.Combine(comparand, value);

                    eventHandler = Interlocked.CompareExchange(ref _validateText, newEventHandler, comparand);
                } while (eventHandler != comparand);
            }
            remove
            {
                EventHandler<SecTextBoxValidationEventArgs> eventHandler = _validateText;
                EventHandler<SecTextBoxValidationEventArgs> comparand;

                do
                {
                    comparand = eventHandler;

                    var newEventHandler = (EventHandler<SecTextBoxValidationEventArgs>) Delegate.Remove(comparand, value);

                    eventHandler = Interlocked.CompareExchange(ref _validateText, newEventHandler, comparand);
                } while (eventHandler != comparand);
            }
        }

        static SecTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SecTextBox), new FrameworkPropertyMetadata(typeof(SecTextBox)));

            // Sends every Text change, whether from typing, a binding or code, to
            // OnTextPropertyChanged. It also makes Text bind two-way by default, with null as the
            // default value.
            TextProperty.OverrideMetadata(typeof(SecTextBox), new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnTextPropertyChanged)
            );
        }

        public SecTextBox()
        {
            SetResourceReference(StyleProperty, typeof(SecTextBox));
            IsVisibleChanged += OnIsVisibleChanged;
            // Turns off input-method editor composition for this box.
            InputMethod.SetIsInputMethodEnabled(this, false);
        }

        public bool RevalidateOnVisibleChanged
        {
            get { return (bool) GetValue(RevalidateOnVisibleChangedProperty); }
            set { SetValue(RevalidateOnVisibleChangedProperty, value); }
        }

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _watermark = GetTemplateChild("WatermarkString") as TextBlock;
            
            if (_watermark != null)
            {
                // Text may have changed before the template existed, when Validate had no
                // watermark to update, so the visibility is set here from the current Text.
                _watermark.Visibility = string.IsNullOrEmpty(Text) ? Visibility.Visible : Visibility.Collapsed;
            }

            ValidationHost = GetTemplateChild("ValidationHost") as SecValidationHost;

            if (ValidationHost == null)
                return;

            // Copies the flag once, when the template is applied, so later changes to
            // RevalidateOnVisibleChanged are not passed on to the host.
            ValidationHost.RevalidateOnVisibleChanged = RevalidateOnVisibleChanged;

            ValidationHost.Revalidate += ValidationHostOnRevalidate;
        }

        private static void OnTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var textBox = sender as SecTextBox;

            if (textBox == null)
            {
                return;
            }

            var newValue = args.NewValue as string;
            var oldValue = args.OldValue as string;

            textBox.TextPropertyChanged(textBox, new SecPropertyChangedEventArgs<string>(nameof(Text), newValue, oldValue));
        }

        private void TextPropertyChanged(object sender, SecPropertyChangedEventArgs<string> e)
        {
            // Passes forceUpdateIcon as false on ordinary text changes.
            Validate(e.NewValue, false);
        }

        /// <summary>
        /// The watermark is updated before the early returns, so it follows the text even when no
        /// validation runs. Subscribers run before the host, so their verdict is in the args when
        /// OnValidate reads them.
        /// </summary>
        private void Validate(string text, bool forceUpdateIcon)
        {
            if (_watermark != null)
            {
                _watermark.Visibility = string.IsNullOrEmpty(text) ? Visibility.Visible : Visibility.Collapsed;
            }

            var validateText = _validateText;

            if(validateText == null)
            {
                return;
            }

            var validationHost = ValidationHost;

            if (validationHost == null)
            {
                return;
            }
            
            var args = new SecTextBoxValidationEventArgs(text);

            validateText(this, args);
            validationHost.OnValidate(args, forceUpdateIcon);
        }

        protected void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var validateText = _validateText;

            if (validateText == null)
            {
                return;
            }

            if (ValidationHost == null)
            {
                return;
            }
            
            var args = new SecTextBoxValidationEventArgs(Text);

            validateText(this, args);
            ValidationHost.OnValidate(args, false);
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Guards the unboxing below in case NewValue is not a bool.
            if (!(e.NewValue is bool))
                return;

            if ((bool) e.NewValue && ValidationHost != null)
            {
                // Only becoming visible resets the host. Hiding the box leaves the host's state as
                // it is.
                ValidationHost.Reset();
            }
        }

        private void ValidationHostOnRevalidate(object sender, EventArgs eventArgs)
        {
            // Runs validation again on the current Text. The old value is passed as null because
            // Validate only reads the new one.
            this.TextPropertyChanged(this, new SecPropertyChangedEventArgs<string>(nameof(Text), Text, null));
        }
    }
}
