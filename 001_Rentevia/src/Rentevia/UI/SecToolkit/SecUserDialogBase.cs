/*
 * Base dialog control that exposes its title, icon, progress flag, cancel command and two
 * descriptions as dependency properties. The descriptions are formatted into template parts named
 * "_description" and "_description2". Changing Description, DescriptionStringFormat or
 * DescriptionFormatArgument2 reformats the first part, and changing Description2 or its format
 * reformats the second. OnApplyTemplate looks up both parts and formats them once. Values set
 * before then were skipped, because there was no text block to write to yet.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rentevia.UI.SecToolkit
{
    public class SecUserDialogBase : Control
    {
        /// <summary>
        /// These three properties share OnDescriptionChanged, so any one of them changing rebuilds
        /// the first description. A format of "{0}" shows Description unchanged.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(nameof(Description), typeof(string), typeof(SecUserDialogBase), new PropertyMetadata(null, OnDescriptionChanged));
        public static readonly DependencyProperty DescriptionStringFormatProperty = DependencyProperty.Register(nameof(DescriptionStringFormat), typeof (string), typeof (SecUserDialogBase), new PropertyMetadata("{0}", OnDescriptionChanged));
        public static readonly DependencyProperty DescriptionFormatArgument2Property = DependencyProperty.Register(nameof(DescriptionFormatArgument2), typeof (string), typeof (SecUserDialogBase), new PropertyMetadata(null, OnDescriptionChanged));
        public static readonly DependencyProperty Description2Property = DependencyProperty.Register(nameof(Description2), typeof (string), typeof (SecUserDialogBase), new PropertyMetadata(null, Description2OnChanged));
        public static readonly DependencyProperty Description2StringFormatProperty = DependencyProperty.Register(nameof(Description2StringFormat), typeof (string), typeof (SecUserDialogBase), new PropertyMetadata("{0}", Description2OnChanged));
        /// <summary>
        /// The properties from here to CancelSpinnerCommand have no change callbacks, so setting
        /// them runs no code in this class.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(nameof(Title), typeof(string), typeof(SecUserDialogBase), new PropertyMetadata(null));
        public static readonly DependencyProperty DialogIconProperty = DependencyProperty.Register(nameof(DialogIcon), typeof(SecDialogIcon), typeof(SecUserDialogBase), new PropertyMetadata(SecDialogIcon.Standard));
        public static readonly DependencyProperty IsIndeterminateProgressProperty = DependencyProperty.Register(nameof(IsIndeterminateProgress), typeof (bool), typeof (SecUserDialogBase), new PropertyMetadata(false));
        public static readonly DependencyProperty CancelSpinnerCommandProperty = DependencyProperty.Register(nameof(CancelSpinnerCommand), typeof(ICommand), typeof (SecUserDialogBase), new PropertyMetadata(null));

        
        /// <summary>
        /// Both fields are filled from template parts whose names equal the field names, because
        /// nameof(_description) yields "_description".
        /// </summary>
        private TextBlock _description;
        private TextBlock _description2;

        public SecUserDialogBase()
        {
            // Takes the style resource keyed by this control's type.
            SetResourceReference(StyleProperty, typeof(SecUserDialogBase));
        }

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public string DescriptionStringFormat
        {
            get { return (string)GetValue(DescriptionStringFormatProperty); }
            set { SetValue(DescriptionStringFormatProperty, value); }
        }

        public string Description2
        {
            get { return (string)GetValue(Description2Property); }
            set { SetValue(Description2Property, value); }
        }

        public string Description2StringFormat
        {
            get { return (string)GetValue(Description2StringFormatProperty); }
            set { SetValue(Description2StringFormatProperty, value); }
        }

        public string DescriptionFormatArgument2
        {
            get { return (string)GetValue(DescriptionFormatArgument2Property); }
            set { SetValue(DescriptionFormatArgument2Property, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public SecDialogIcon DialogIcon
        {
            get { return (SecDialogIcon)GetValue(DialogIconProperty); }
            set { SetValue(DialogIconProperty, value); }
        }

        public bool IsIndeterminateProgress
        {
            get { return (bool) GetValue(IsIndeterminateProgressProperty); }
            set { SetValue(IsIndeterminateProgressProperty, value); }
        }

        public ICommand CancelSpinnerCommand
        {
            get { return (ICommand)GetValue(CancelSpinnerCommandProperty); }
            set { SetValue(CancelSpinnerCommandProperty, value); }
        }

        private static void OnDescriptionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) => (sender as SecUserDialogBase)?.OnDescriptionChanged();
        private static void Description2OnChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) => (sender as SecUserDialogBase)?.Description2OnChanged();

        /// <summary>
        /// Nothing happens until the template has supplied the text block.
        /// </summary>
        private void OnDescriptionChanged()
        {
            if (_description == null)
            {
                return;
            }

            // See https://stackoverflow.com/questions/541954/how-would-you-count-occurrences-of-a-string-within-a-string-c
            var count = new Regex("{[0-9]}").Matches(DescriptionStringFormat).Count;

            // A count of zero leaves the text as it is, and so does any count above two.
            if (count == 0)
            {
                return;
            }

            // The count is of placeholder matches, not of distinct indexes. For example, "Delete
            // {0} from {1}?" with Description "a.txt" and DescriptionFormatArgument2 "Docs" counts
            // 2 and gives "Delete a.txt from Docs?". "{0} and {0}" also counts 2 and takes the
            // two-argument form.
            if (count == 1)
            {
                _description.Text = string.Format(DescriptionStringFormat, Description);
            }

            if (count == 2)
            {
                _description.Text = string.Format(DescriptionStringFormat, Description, DescriptionFormatArgument2);
            }
        }

        /// <summary>
        /// Always formats with Description2 as the only argument. The format starts as "{0}", which
        /// shows Description2 unchanged.
        /// </summary>
        private void Description2OnChanged()
        {
            if (_description2 != null)
            {
                _description2.Text = string.Format(Description2StringFormat, Description2);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Formats right after the lookup, because values set before the template existed were
            // skipped by the null checks.
            _description = GetTemplateChild(nameof(_description)) as TextBlock;
            OnDescriptionChanged();

            _description2 = GetTemplateChild(nameof(_description2)) as TextBlock;
            Description2OnChanged();
        }
    }
}
