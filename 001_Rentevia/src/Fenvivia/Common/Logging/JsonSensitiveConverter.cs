namespace Fenvivia.Common.Logging
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Returns 'obfuscated' json values for any object it is asked to write.
    /// </summary>
    public class JsonSensitiveConverter : JsonConverter
    {
        /// <inheritdoc/>
        public override bool CanRead => false;

        /// <inheritdoc/>
        public override bool CanWrite => this.ShouldObfuscateSensitiveData();

        /// <summary>
        /// Builds the settings used for log output: indented text, nulls and default values kept,
        /// and enums written by name. Every serializer error is marked handled, so a failing member
        /// does not throw out of a logging call.
        /// </summary>
        internal static JsonSerializerSettings CreateSerializerSettings()
        {
            return new JsonSerializerSettings()
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Include,
                DefaultValueHandling = DefaultValueHandling.Include,
                Error = (sender, args) =>
                {
                    // NOTE swallow all errors caused by the reader during logging, such as possible race conditions
                    args.ErrorContext.Handled = true;
                },
                Converters = new List<JsonConverter> { new StringEnumConverter() }
            };
        }

        /// <inheritdoc/>
        public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteValue(value.ToObfuscatedString());
                return;
            }

            var type = value.GetType();
            // An IList, a List<T> or an array becomes a JSON array. For example, new[] { 1, 2 } is
            // written as an array of two masked strings.
            if (value is System.Collections.IList || (type.IsGenericType && type.GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>))) || type.IsArray)
            {
                writer.WriteStartArray();
                foreach (var item in (System.Collections.IEnumerable)value)
                {
                    this.WriteJson(writer, item, serializer);
                }

                writer.WriteEndArray();
            }
            else if (value is System.Collections.IDictionary || (type.IsGenericType && type.GetGenericTypeDefinition().IsAssignableFrom(typeof(System.Collections.IDictionary))))
            {
                writer.WriteStartObject();
                foreach (var iterator in (System.Collections.IEnumerable)value)
                {
                    // Each entry becomes one property. A string key is used as it is. Any other
                    // key is serialized with Log.SerializerSettings, and that JSON text becomes
                    // the property name.
                    KeyValuePair<Object, Object> kevValuePair = CastFrom(iterator);

                    // NOTE yikes, this case may produce invalid jsons, but it's ok, since we're only using this for logging
                    string keyValueStr = kevValuePair.Key as string ?? JsonConvert.SerializeObject(kevValuePair.Key, Formatting.Indented, Log.SerializerSettings);
                    writer.WritePropertyName(keyValueStr);
                    this.WriteJson(writer, kevValuePair.Value, serializer);
                }

                writer.WriteEndObject();
            }
            else
            {
                // Any other value, including an object with properties, is written as a single
                // string and is not walked member by member.
                writer.WriteValue(value.ToObfuscatedString());
            }
        }

        /// <inheritdoc/>
        public override Object ReadJson(JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer) => throw new NotImplementedException("Only read into objects which implement the ISensitiveObfuscatedAttribute.");

        /// <inheritdoc/>
        public override bool CanConvert(Type objectType) => this.ShouldObfuscateSensitiveData();

        /// <summary>
        /// This is a constant true, so CanWrite and CanConvert never turn a type away.
        /// </summary>
        private bool ShouldObfuscateSensitiveData() => true;

        /// <summary>
        /// Reads the Key and Value properties by reflection, so it handles any generic pair such as
        /// KeyValuePair&lt;TKey, TValue&gt;. For a non-generic entry it returns a pair whose key
        /// and value are both null.
        /// </summary>
        public static KeyValuePair<object, object> CastFrom(object obj)
        {
            var type = obj.GetType().GetTypeInfo();
            if (type.IsGenericType)
            {
                var keyProperty = type.GetDeclaredProperty("Key");
                var valueProperty = type.GetDeclaredProperty("Value");

                var key = keyProperty.GetValue(obj, null);
                var value = valueProperty.GetValue(obj, null);
                return new KeyValuePair<object, object>(key, value);
            }

            return default(KeyValuePair<object, object>);
        }
    }
}
