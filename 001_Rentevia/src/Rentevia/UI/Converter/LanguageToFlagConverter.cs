/*
 * Maps a culture object to the pack URI of a flag image for WPF bindings: the culture's two-letter
 * ISO language name is checked against six language codes in turn and the first match wins, so
 * "de-AT" yields "de" and the German flag. Any other language, or a value that is not a
 * CultureInfo, yields null.
 */
using System;
using System.Windows.Data;
using Rentevia.UI.WPF;
using System.Globalization;

namespace Rentevia.UI.Converter
{
    public class LanguageToFlagConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as-cast turns a null or non-culture binding value into null, which skips every
            // check and falls through to null.
            var converted = value as System.Globalization.CultureInfo;
            if (converted != null)
            {
                if (converted.TwoLetterISOLanguageName.StartsWith("de")) return "pack://application:,,,/Rentevia;component/Assets/Images/Languages/german_80x50.png";
                if (converted.TwoLetterISOLanguageName.StartsWith("en")) return "pack://application:,,,/Rentevia;component/Assets/Images/Languages/english_80x50.png";
                if (converted.TwoLetterISOLanguageName.StartsWith("ru")) return "pack://application:,,,/Rentevia;component/Assets/Images/Languages/russian_80x50.png";
                if (converted.TwoLetterISOLanguageName.StartsWith("it")) return "pack://application:,,,/Rentevia;component/Assets/Images/Languages/italian_80x50.png";
                if (converted.TwoLetterISOLanguageName.StartsWith("fr")) return "pack://application:,,,/Rentevia;component/Assets/Images/Languages/french_80x50.png";
                if (converted.TwoLetterISOLanguageName.StartsWith("es")) return "pack://application:,,,/Rentevia;component/Assets/Images/Languages/spanish_80x50.png";
            }

            return null;
        }

        /// <summary>
        /// The mapping is one-way, so bindings using this converter must not write the value back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
