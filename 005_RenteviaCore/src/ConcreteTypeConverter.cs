using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Rentevia.Core
{
    /// <summary>
    /// ConcreteTypeConverter allows json.net to create a concrete type from an interface
    /// </summary>
    /// <typeparam name="TConcrete">Concrete type</typeparam>
    public class ConcreteTypeConverter<TConcrete> : JsonConverter
    {
        /// <summary>
        /// Determines whether this instance can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>true if this instance can convert the specified object type; otherwise, false.</returns>
        public override bool CanConvert(Type objectType)
        {
            // Returns true for any type; register this only on properties declared as an interface
            // that TConcrete implements.
            return true;
        }

        /// <summary>
        /// Reads the json.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value.</param>
        /// <param name="serializer">The serializer.</param>
        /// <returns></returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Reads the token as TConcrete, whatever objectType was requested, so the property
            // type must accept TConcrete.
            return serializer.Deserialize<TConcrete>(reader);
        }

        /// <summary>
        /// Writes the json.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writing needs no special type handling because the runtime object is already
            // concrete.
            serializer.Serialize(writer, value);
        }
    }
}
