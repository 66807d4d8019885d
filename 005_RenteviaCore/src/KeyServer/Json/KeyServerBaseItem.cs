/*
 * Base of the key server's JSON items. It reads the id, href and "$id" fields that every parsed
 * item shares. Where "$id" is present, it marks the item expanded and records it in the instance
 * store passed through the parsing of a response, so a later mention of the same "$id" can reuse
 * the object. Derived classes write themselves back through GetDictionaryRepresentation.
 */
namespace Rentevia.Core.KeyServer.Json
{
    using System.Collections.Generic;
    using Fenvivia.Common;

    public abstract class KeyServerBaseItem
    {
        public const string ID_JSON_KEY = "id";
        public const string HREF_JSON_KEY = "href";
        public const string REF_ID_JSON_KEY = "$id";
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string id;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string href;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool expanded;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int? referenceId;

        /// <summary>
        /// Used for items built locally rather than parsed; they have no reference id and stay not
        /// expanded.
        /// </summary>
        protected KeyServerBaseItem()
        {
        }

        protected KeyServerBaseItem(Dictionary<string, object> dictionary, Dictionary<int?, KeyServerBaseItem> instanceStore)
        {
            Id = (string) dictionary.Get(KeyServerBaseItem.ID_JSON_KEY);
            Href = (string) dictionary.Get(KeyServerBaseItem.HREF_JSON_KEY);
            referenceId = (int?) dictionary.Get(KeyServerBaseItem.REF_ID_JSON_KEY);
            if (GetReferenceId().HasValue)
            {
                Expanded = true;
                // The item is registered here, before the derived constructors read their own
                // fields, so a lookup of this $id made while they parse nested items already gets
                // this object. The indexer replaces any earlier item stored under the same number.
                instanceStore[GetReferenceId()] = this;
            }
        }

        public string Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public string Href
        {
            get
            {
                return href;
            }

            set
            {
                href = value;
            }
        }

        public bool Expanded
        {
            get
            {
                return expanded;
            }

            set
            {
                expanded = value;
            }
        }

        private int? GetReferenceId()
        {
            return referenceId;
        }

        public abstract Dictionary<string, object> GetDictionaryRepresentation(bool localKeyServer);
    }
}
