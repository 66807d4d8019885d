/*
 * Rebuilds a URI as text, keeping its base and masking its query and fragment. Parsed name=value
 * pairs go through DictionaryConverter and are rejoined with "&". A query or fragment that yields
 * no pairs is masked as one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Fenvivia.Common.Http;

namespace Fenvivia.Common.Logging.ObfuscationConverters
{
    public class UriConverter : BaseObfuscationConverter
    {
        public override string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType)
        {

            Uri uri = (Uri)toObfuscate;
            var queryParameters = HttpUtils.UrlToParameterDictionary(uri.ToString(), false).SafeToDictionary((KeyValuePair<string, string> c) => c.Key, (KeyValuePair<string, string> v) => (object)v.Value, null);
            // Every pair equal in both key and value to a query pair is removed from the second
            // parse, so only pairs unique to it are treated as fragment parameters.
            var fragmentParameters = HttpUtils.UrlToParameterDictionary(uri.ToString(), true).SafeToDictionary((KeyValuePair<string, string> c) => c.Key, (KeyValuePair<string, string> v) => (object)v.Value, null).Except(queryParameters).SafeToDictionary(c => c.Key, c => c.Value, null);
            StringBuilder builder = new StringBuilder();
            StringConverter stringObfuscator = new StringConverter();
            DictionaryConverter dictionaryObfuscation = new DictionaryConverter();
            builder.Append(HttpUtils.UrlWithoutParameters(uri.ToString()));
            if (!string.IsNullOrWhiteSpace(uri.Query))
            {
                builder.Append('?');
                if (queryParameters.Any())
                {
                    builder.Append(ParametersToCustomString(dictionaryObfuscation.ObfuscateDictionary(queryParameters, obfuscationType)));
                }
                else
                {
                    // KeywordBased is cleared so that StringConverter's keyword check cannot
                    // return this raw text unchanged.
                    builder.Append(stringObfuscator.ObfuscateToString(uri.Query, obfuscationType & ~ObfuscationType.KeywordBased));
                }
            }
            if (!string.IsNullOrWhiteSpace(uri.Fragment))
            {
                builder.Append('#');
                if (fragmentParameters.Any())
                {
                    builder.Append(ParametersToCustomString(dictionaryObfuscation.ObfuscateDictionary(fragmentParameters, obfuscationType)));
                }
                else
                {
                    // The same applies to a fragment that yields no parsed pairs.
                    builder.Append(stringObfuscator.ObfuscateToString(uri.Fragment, obfuscationType & ~ObfuscationType.KeywordBased));
                }
            }
            return builder.ToString();
        }

        protected override Type TypeToObfuscate() => typeof(Uri);

        public override ObfuscationType DefaultObfuscationType() => ObfuscationType.ShowLast3Characters | ObfuscationType.KeywordBased;

        /// <summary>
        /// Each value is JSON-serialized and stripped of its surrounding quotes, so
        /// {"id":"abc","n":5,"x":null} gives "id=abc&amp;n=5&amp;x=null". Keys are written as they
        /// are.
        /// </summary>
        private static string ParametersToCustomString(Dictionary<string, object> parameterDict)
        {
            return string.Join("&", parameterDict.Select((KeyValuePair<string, object> kv) => new KeyValuePair<string, string>(kv.Key, JsonConvert.SerializeObject(kv.Value).Trim('"'))).Select((KeyValuePair<string, string> kv) => $"{kv.Key}={kv.Value}").ToArray());
        }
    }
}
