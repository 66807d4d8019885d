using System;
using System.Linq;
using Fenvivia.Common.Http;

namespace Fenvivia.Common.Logging.ObfuscationConverters
{
    public class StringConverter : BaseObfuscationConverter
    {
        public override string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType)
        {
            string value = (string)toObfuscate;
            if (value == null)
            {
                return Obfuscation.Empty((string)null);
            }
            if (value.StartsWith(HttpUtils.LogDownloadUrlPlaceholder))
            {
                return value;
            }
            // Both checks must pass. The URL and JSON routes ignore the caller's flags, so even
            // Strict does not hide such strings whole.
            if (Uri.IsWellFormedUriString(value, UriKind.Absolute) && Uri.TryCreate(value, UriKind.Absolute, out Uri uri))
            {
                UriConverter uriObfuscator = new UriConverter();
                return uriObfuscator.ObfuscateToString(uri, uriObfuscator.DefaultObfuscationType());
            }
            JsonObfuscationConverter jsonObfuscator = new JsonObfuscationConverter();
            if (JsonObfuscationConverter.TryParse(value, out Newtonsoft.Json.Linq.JToken token))
            {
                return jsonObfuscator.ObfuscateToString(token, jsonObfuscator.DefaultObfuscationType());
            }
            string empty = Obfuscation.Empty(value);
            if (obfuscationType.HasFlag(ObfuscationType.Strict))
            {
                return empty;
            }
            // The string is returned unchanged only if it contains none of the WhiteListedKeywords
            // entries, ignoring case.
            if (obfuscationType.HasFlag(ObfuscationType.KeywordBased) && Obfuscation.WhiteListedKeywords.All((string c) => value.IndexOf(c, StringComparison.OrdinalIgnoreCase) + 1 == 0))
            {
                return value;
            }
            if (obfuscationType.HasFlag(ObfuscationType.ShowLast3Characters))
            {
                return Obfuscation.ShowLast3Characters(value);
            }

            // When none of the three flags is set, the Empty text is returned.
            return empty;
        }

        protected override Type TypeToObfuscate() => typeof(string);

        public override ObfuscationType DefaultObfuscationType() => ObfuscationType.Strict;
    }
}
