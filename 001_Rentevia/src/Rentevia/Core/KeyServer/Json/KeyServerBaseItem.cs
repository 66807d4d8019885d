/*
 * Base class for items read from key-server JSON. It reads the id and href fields. When the source
 * object carries a "$id" reference id, the item marks itself expanded and registers itself in a
 * store supplied by the caller, keyed by that id. Subclasses turn themselves back into
 * dictionaries through GetDictionaryRepresentation.
 */
using System.Collections.Generic;
using Fenvivia.Common;


namespace Rentevia.Core.KeyServer.Json
{
    public abstract class KeyServerBaseItem
    {
        public string Id { get; set; }
        public string Href { get; set; }
        /// <summary>
        /// Stays false for items built with the parameterless constructor or from JSON without
        /// "$id".
        /// </summary>
        public bool Expanded { get; set; } = false;

        public const string ID_JSON_KEY = "id";
        public const string HREF_JSON_KEY = "href";
        public const string REF_ID_JSON_KEY = "$id";
        /// <summary>
        /// Key under which a nested item names the instance it stands for; items register under
        /// their "$id", so it is the same key.
        /// </summary>
        public const string INSTANCE_HASH_CODE_NAME = REF_ID_JSON_KEY;

        private readonly int? _referenceId;

        /// <summary>
        /// Leaves Id and Href null and registers nothing, for items created locally rather than
        /// parsed.
        /// </summary>
        protected KeyServerBaseItem()
        {

        }

        public abstract Dictionary<string, object> GetDictionaryRepresentation(bool localKeyServer);

        protected KeyServerBaseItem(Dictionary<string, object> dictionary, Dictionary<int?, KeyServerBaseItem> instanceStore)
        {
            Id = (string)dictionary.Get(ID_JSON_KEY);
            Href = (string)dictionary.Get(HREF_JSON_KEY);

            _referenceId = (int?)dictionary.Get(REF_ID_JSON_KEY);
            if (ReferenceId().HasValue)
            {
                Expanded = true;
                // Assignment through the indexer means a later item with the same id replaces the
                // earlier one in the store.
                instanceStore[ReferenceId()] = this;
            }
        }

        int? ReferenceId()
        {
            return _referenceId;
        }
    }
}
