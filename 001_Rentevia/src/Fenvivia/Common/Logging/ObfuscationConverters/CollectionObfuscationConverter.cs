/*
 * Lets collection-aware converters mask nested dictionaries and lists by handing them to a
 * DictionaryConverter or a ListConverter. Each helper is created on first use and then reused by
 * this instance.
 */
using System.Collections;

namespace Fenvivia.Common.Logging.ObfuscationConverters
{
    public abstract class CollectionObfuscationConverter : BaseObfuscationConverter
    {
        private ListConverter _listConverter;

        private DictionaryConverter _dictionaryConverter;

        protected bool TryObfuscateCollection(object toObfuscate, ObfuscationType obfuscationType, out ICollection obfuscated)
        {
            // Dictionaries are tested first, so a value that implements both IDictionary and IList
            // is masked as a dictionary.
            if ((_dictionaryConverter ?? (_dictionaryConverter = new DictionaryConverter())).CanObfuscate(toObfuscate))
            {
                obfuscated = _dictionaryConverter.ObfuscateDictionary((IDictionary)toObfuscate, obfuscationType);
                return true;
            }

            if ((_listConverter ?? (_listConverter = new ListConverter())).CanObfuscate(toObfuscate))
            {
                obfuscated = _listConverter.ObfuscateList((IList)toObfuscate, obfuscationType);
                return true;
            }

            // On false, the caller has to mask the value itself.
            obfuscated = null;
            return false;
        }
    }
}
