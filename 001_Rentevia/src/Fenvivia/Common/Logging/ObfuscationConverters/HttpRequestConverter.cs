/*
 * Renders an HttpRequest as masked text. It writes the method and URL, then a client name guessed
 * from User-Agent, then the headers as masked JSON, then the content through HttpContentConverter
 * when there is any.
 */
using System;
using System.Text;
using Fenvivia.Common.Http;

namespace Fenvivia.Common.Logging.ObfuscationConverters
{
    public class HttpRequestConverter : BaseObfuscationConverter
    {
        public override string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType)
        {
            HttpRequest request = (HttpRequest)toObfuscate;
            StringBuilder builder = new StringBuilder();
            StringConverter stringObfuscator = new StringConverter();
            DictionaryConverter dictionaryObfuscator = new DictionaryConverter();
            HttpContentConverter contentObfuscator = new HttpContentConverter();
            // The URL gets StringConverter's own default, Strict. An absolute, well-formed URL is
            // instead handed to UriConverter with that converter's default, so only other URLs are
            // hidden by Strict.
            builder.AppendLine($"Request: {request.Method} {stringObfuscator.ObfuscateToString(request.UrlWithParameter(), stringObfuscator.DefaultObfuscationType())}");
            // Both spellings are tried because the header lookup may be case-sensitive. Any other
            // casing skips the Client line.
            if (request.Headers.TryGetValue("User-Agent", out string userAgent) || request.Headers.TryGetValue("user-agent", out userAgent))
            {
                string client;
                // Chrome is checked first, so a User-Agent that contains both "chrome" and
                // "firefox" is reported as Chrome.
                if (userAgent.CaseInsensitiveContains("chrome"))
                {
                    client = "Chrome";
                }
                else if (userAgent.CaseInsensitiveContains("firefox"))
                {
                    client = "Firefox";
                }
                else
                {
                    client = "Native Application";
                }

                builder.AppendLine("Client: " + client);
            }
            builder.AppendLine("Headers");
            builder.AppendLine(dictionaryObfuscator.ObfuscateToString(request.Headers, obfuscationType));
            if (request.Content != null)
            {
                builder.AppendLine("Content");
                builder.AppendLine(contentObfuscator.ObfuscateToString(request.Content, obfuscationType));
            }
            // Unlike HttpContentConverter, this result is not trimmed and ends with a newline.
            return builder.ToString();
        }

        protected override Type TypeToObfuscate() => typeof(HttpRequest);

        public override ObfuscationType DefaultObfuscationType() => ObfuscationType.ShowLast3Characters | ObfuscationType.KeywordBased;
    }
}
