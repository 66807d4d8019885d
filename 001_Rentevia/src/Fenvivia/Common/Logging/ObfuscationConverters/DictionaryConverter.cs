using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Fenvivia.Common.Logging.ObfuscationConverters
{
    public class DictionaryConverter : CollectionObfuscationConverter
    {
        public override string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType)
        {
            IDictionary dictionary = (IDictionary)toObfuscate;
            if (dictionary.Count == 0)
            {
                return Obfuscation.Empty((ICollection)dictionary);
            }

            Dictionary<string, object> obfuscatedDict = ObfuscateDictionary(dictionary, obfuscationType);
            return JsonConvert.SerializeObject(obfuscatedDict, Log.SerializerSettings);
        }

        protected override Type TypeToObfuscate() => typeof(IDictionary);

        public override ObfuscationType DefaultObfuscationType() => ObfuscationType.ShowLast3Characters | ObfuscationType.KeywordBased;

        internal Dictionary<string, object> ObfuscateDictionary(IDictionary dictionary, ObfuscationType obfuscationType)
        {
            if (dictionary == null)
            {
                return null;
            }
            Dictionary<string, object> obfuscatedDict = new Dictionary<string, object>();
            // foreach casts each key to string, so a dictionary with non-string keys throws
            // InvalidCastException here.
            foreach (string key in dictionary.Keys)
            {
                object obfuscatedObject = ObfuscateObject(key, dictionary[key], obfuscationType);
                obfuscatedDict[key] = obfuscatedObject;
            }
            return obfuscatedDict;
        }

        internal object ObfuscateObject(string key, object obj, ObfuscationType obfuscationType)
        {
            string objAsString = obj as string;
            StringConverter stringObfuscator = new StringConverter();
            if (obfuscationType.HasFlag(ObfuscationType.Strict))
            {
                if (objAsString != null)
                {
                    return stringObfuscator.ObfuscateToString(objAsString, obfuscationType);
                }

                return obj.ToObfuscatedString();
            }

            if (obfuscationType.HasFlag(ObfuscationType.KeywordBased))
            {
                // IndexOf + 1 == 0 means no match. A key or string value that contains any
                // WhiteListedKeywords entry, ignoring case, fails its check; with an entry "pass",
                // the key "Password" would fail. Non-string and blank values count as allowed.
                bool keyAllowed = string.IsNullOrWhiteSpace(key) || Obfuscation.WhiteListedKeywords.All((string e) => key.IndexOf(e, StringComparison.OrdinalIgnoreCase) + 1 == 0);
                bool valueAllowed = obj == null || string.IsNullOrWhiteSpace(objAsString) || Obfuscation.WhiteListedKeywords.All((string e) => objAsString.IndexOf(e, StringComparison.OrdinalIgnoreCase) + 1 == 0);
                if (keyAllowed & valueAllowed)
                {
                    if (TryObfuscateCollection(obj, obfuscationType, out ICollection specialObfuscated))
                    {
                        return specialObfuscated;
                    }

                    return Obfuscation.Converters().FirstOrDefault((BaseObfuscationConverter c) => c.CanObfuscate(obj))?.ObfuscateToString(obj, obfuscationType) ?? obj;
                }
            }

            // Reached without KeywordBased, or when a keyword matched. Clearing KeywordBased stops
            // StringConverter from returning the string unchanged on its own keyword check.
            if (objAsString != null)
            {
                return stringObfuscator.ObfuscateToString(objAsString, obfuscationType & ~ObfuscationType.KeywordBased);
            }

            return obj.ToObfuscatedString();
        }
    }
}
