/*
 * Masks the string elements of an IList and serializes the resulting list to JSON with
 * Log.SerializerSettings.
 */
using System;
using System.Collections;
using System.Linq;
using Newtonsoft.Json;

namespace Fenvivia.Common.Logging.ObfuscationConverters
{
    public class ListConverter : CollectionObfuscationConverter
    {
        public override string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType)
        {
            IList list = (IList)toObfuscate;
            return JsonConvert.SerializeObject(ObfuscateList(list, obfuscationType), Log.SerializerSettings);
        }

        internal IList ObfuscateList(IList list, ObfuscationType obfuscationType)
        {
            // Only direct string elements are masked. Numbers, nested lists and other objects are
            // kept as they are, and a null list gives null.
            return list?.Cast<object>().Select((object o) => (o is string str) ? new StringConverter().ObfuscateToString(str, obfuscationType) : o).ToList();
        }

        protected override Type TypeToObfuscate() => typeof(IList);

        public override ObfuscationType DefaultObfuscationType() => ObfuscationType.ShowLast3Characters;
    }
}
