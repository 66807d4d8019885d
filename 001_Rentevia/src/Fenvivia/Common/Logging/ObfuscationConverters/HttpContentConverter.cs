/*
 * Renders HTTP content as masked multi-line text: an optional Content-Type line, the extra
 * headers, then a "Content" section whose form depends on the content's runtime type. Headers and
 * form fields go through DictionaryConverter and text goes through StringConverter. Files show
 * only their path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fenvivia.Common.Http;

namespace Fenvivia.Common.Logging.ObfuscationConverters
{
    public class HttpContentConverter : BaseObfuscationConverter
    {
        public override string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType)
        {
            AbstractHttpContent content = (AbstractHttpContent)toObfuscate;
            DictionaryConverter dictionaryObfuscator = new DictionaryConverter();
            StringConverter stringObfuscator = new StringConverter();
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(content.Name))
            {
                builder.AppendLine("Content-Type: " + content.Name);
            }
            if (content.Headers.Any())
            {
                builder.AppendLine("Additional Headers");
                // string.Join prints each masked entry with KeyValuePair.ToString, so an Accept
                // header becomes "[Accept, <masked value>]", with entries separated by ", ".
                builder.AppendLine(string.Join(", ", dictionaryObfuscator.ObfuscateDictionary(content.Headers.SafeToDictionary((KeyValuePair<string, string> h) => h.Key, (KeyValuePair<string, string> v) => (object)v.Value, null), obfuscationType)));
            }
            builder.AppendLine("Content");
            if (content is StringContent stringContent)
            {
                // StringConverter may treat the body as an absolute URL or as JSON, and then it
                // uses that converter's own default flags.
                builder.AppendLine(stringObfuscator.ObfuscateToString(stringContent.ContentString, obfuscationType) ?? string.Empty);
            }
            else if (content is FormDataContent formData)
            {
                builder.AppendLine(string.Join(", ", dictionaryObfuscator.ObfuscateDictionary(formData.Content.SafeToDictionary((KeyValuePair<string, string> fd) => fd.Key, (KeyValuePair<string, string> fd) => (object)fd.Value, null), obfuscationType)) ?? string.Empty);
            }
            else if (content is FileContent file)
            {
                builder.AppendLine("Binary file from " + file.FilePath);
            }
            else
            {
                // Other content types are rendered through ToString with KeywordBased cleared, so
                // StringConverter's keyword check cannot return that text unchanged.
                builder.AppendLine(stringObfuscator.ObfuscateToString(content.ToString(), obfuscationType & ~ObfuscationType.KeywordBased) ?? string.Empty);
            }
            // Trim drops the trailing newline left by the last AppendLine.
            return builder.ToString().Trim();
        }

        protected override Type TypeToObfuscate() => typeof(AbstractHttpContent);

        public override ObfuscationType DefaultObfuscationType() => ObfuscationType.ShowLast3Characters | ObfuscationType.KeywordBased;
    }
}
