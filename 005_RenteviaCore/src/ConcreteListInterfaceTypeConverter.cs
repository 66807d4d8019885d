using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Rentevia.Core
{
    /// <summary>
    /// Converter, which allows deserializing of typed list
    /// </summary>
    /// <typeparam name="TConcrete">Type of the concrete type</typeparam>
    /// <typeparam name="TInterface">Interface type</typeparam>
    public class ConcreteListInterfaceTypeConverter<TConcrete, TInterface> : JsonConverter where TConcrete : TInterface
    {
        /// <summary>
        /// Determines whether this instance can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>true if this instance can convert the specified object type; otherwise, false.</returns>
        public override bool CanConvert(Type objectType)
        {
            // Accepts every type, so this converter must be attached to a specific property rather
            // than added to the serializer's global converter list.
            return true;
        }

        /// <summary>
        /// Reads the json.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value.</param>
        /// <param name="serializer">The serializer.</param>
        /// <returns>Deserialized object</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // Json.NET cannot create an interface type, so the list is filled as concrete items
            // first.
            var modelList = new List<TConcrete>();
            serializer.Populate(reader, modelList);

            // The returned list is a List of TInterface, not the concrete list, so the property
            // type must accept that.
            return modelList.Cast<TInterface>().ToList();
        }

        /// <summary>
        /// Writes the json.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Calling Serialize with the same serializer re-enters this converter when it is
            // registered globally, so writing relies on property-level use.
            serializer.Serialize(writer, value);
        }
    }
}
