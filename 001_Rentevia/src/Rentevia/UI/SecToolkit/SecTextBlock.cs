/*
 * Displays text built by filling StringFormat with Argument. A change to either dependency
 * property runs OnDataChanged, which rewrites Text with string.Format. StringFormat starts as
 * "{0}", so an Argument alone is shown as its plain string form. Text is only rewritten when one
 * of the two properties changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace Rentevia.UI.SecToolkit
{
    public class SecTextBlock : TextBlock
    {
        public static readonly DependencyProperty StringFormatProperty = DependencyProperty.Register(nameof(StringFormat), typeof (string), typeof (SecTextBlock), new PropertyMetadata("{0}", OnDataChanged));
        public static readonly DependencyProperty ArgumentProperty = DependencyProperty.Register(nameof(Argument), typeof(object), typeof(SecTextBlock), new PropertyMetadata(null, OnDataChanged));

        public SecTextBlock()
        {
            // Takes the style resource keyed by the TextBlock type, so this block is styled like
            // ordinary text blocks.
            SetResourceReference(StyleProperty, typeof(TextBlock));
        }

        static SecTextBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SecTextBlock), new FrameworkPropertyMetadata(typeof(SecTextBlock)));
        }

        public string StringFormat
        {
            get { return (string)GetValue(StringFormatProperty); }
            set { SetValue(StringFormatProperty, value); }
        }

        public object Argument
        {
            get { return GetValue(ArgumentProperty); }
            set { SetValue(ArgumentProperty, value); }
        }

        private static void OnDataChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) 
        {
            var obj = sender as SecTextBlock;

            if(obj == null)
            {
                return;
            }

            obj.OnDataChanged();
        }

        private void OnDataChanged()
        {
            // Example: a StringFormat of "{0} items" with Argument 3 gives "3 items". A null
            // StringFormat makes string.Format throw.
            Text = string.Format(this.StringFormat, this.Argument);
        }
    }
}
