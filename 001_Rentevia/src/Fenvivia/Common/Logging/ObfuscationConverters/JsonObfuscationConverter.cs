using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Fenvivia.Common.Logging.ObfuscationConverters
{
    public class JsonObfuscationConverter : BaseObfuscationConverter
    {
        public override string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType)
        {
            object obfuscateMe = FromJsonToPlainC((JToken)toObfuscate);
            return Obfuscation.Converters().FirstOrDefault((BaseObfuscationConverter c) => c.CanObfuscate(obfuscateMe))?.ObfuscateToString(obfuscateMe, obfuscationType) ?? Obfuscation.Empty(obfuscateMe);
        }

        protected override Type TypeToObfuscate() => typeof(JToken);

        public override ObfuscationType DefaultObfuscationType() => ObfuscationType.ShowLast3Characters | ObfuscationType.KeywordBased;

        public static bool TryParse(string jsonString, out JToken token)
        {
            token = null;
            jsonString = jsonString?.Trim();
            // Only text wrapped in {} or [] is parsed, so "42" or "true" returns false without a
            // parse attempt. Parse errors are caught and also return false.
            if (string.IsNullOrWhiteSpace(jsonString) || ((!jsonString.StartsWith("{") || !jsonString.EndsWith("}")) && (!jsonString.StartsWith("[") || !jsonString.EndsWith("]"))))
            {
                return false;
            }
            try
            {
                token = JToken.Parse(jsonString);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Objects become dictionaries and arrays become lists, recursively. For example,
        /// {"a":[1,"b"]} becomes a dictionary whose "a" holds a list of 1L and "b", since
        /// Newtonsoft stores integers as Int64.
        /// </summary>
        private static object FromJsonToPlainC(JToken token)
        {
            return token.Type switch
            {
                JTokenType.Object => token.Children<JProperty>().SafeToDictionary((JProperty c) => c.Name, (JProperty c) => FromJsonToPlainC(c.Value), null),
                JTokenType.Array => token.Select(FromJsonToPlainC).ToList(),
                _ => ((JValue)token).Value,
            };
        }
    }
}
