/*
 * Renders an HttpResponse as masked text: the numeric status code, the headers through
 * DictionaryConverter, and a content section through HttpContentConverter when content is present.
 */
using System;
using System.Text;
using Fenvivia.Common.Http;

namespace Fenvivia.Common.Logging.ObfuscationConverters
{
    public class HttpResponseConverter : BaseObfuscationConverter
    {
        public override string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType)
        {
            HttpResponse response = (HttpResponse)toObfuscate;
            StringBuilder builder = new StringBuilder();
            DictionaryConverter dictionaryObfuscator = new DictionaryConverter();
            HttpContentConverter contentObfuscator = new HttpContentConverter();
            // The int cast prints the status as a number, such as 404.
            builder.Append($"Response: {(int)response.StatusCode}");
            builder.AppendLine(dictionaryObfuscator.ObfuscateToString(response.Headers, obfuscationType));
            if (response.Content != null)
            {
                builder.AppendLine("Content");
                // Append is used rather than AppendLine, so the text ends with the trimmed content
                // and no newline.
                builder.Append(contentObfuscator.ObfuscateToString(response.Content, obfuscationType));
            }
            return builder.ToString();
        }

        protected override Type TypeToObfuscate() => typeof(HttpResponse);

        public override ObfuscationType DefaultObfuscationType() => ObfuscationType.ShowLast3Characters | ObfuscationType.KeywordBased;
    }
}
