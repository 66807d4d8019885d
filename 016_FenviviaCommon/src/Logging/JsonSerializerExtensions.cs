/*
 * Hooks a contract resolver into Json.NET settings so that members marked with SensitiveAttribute
 * are written through JsonSensitiveConverter. It also turns any object into a string using the
 * first registered converter that accepts it. The settings extension installs the resolver. For
 * each object type, the resolver looks for the attribute on the member's own and interface
 * declarations and sets both converter slots of the matching JsonProperty. Every property the
 * resolver creates also copies null, default-value and reference-loop handling from
 * Log.SerializerSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rentevia.Core.Annotations;
using Rentevia.Core.Diagnostics.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fenvivia.Common.Logging
{
    public static class ObfuscationExtensions
    {
        [NotNull]
        public static JsonSerializerSettings ObfuscationAware(this JsonSerializerSettings settings)
        {
            // Replaces any resolver already set on these settings; the same instance is changed
            // and returned, so calls can be chained.
            settings.ContractResolver = new SensitiveAttributeContractResolver();

            return settings;
        }

        public static string ToObfuscatedString([CanBeNull] this object data)
        {
            if (data == null)
            {
                return Obfuscation.ObfuscateDefault(data);
            }

            // Converters are tried in the order the registry returns them, and the first whose
            // CheckCanConvert accepts the value wins. A null value, no match and a throwing
            // converter all end in the same default conversion.
            var converter = Obfuscation.GetConverters().FirstOrDefault(x => x.CheckCanConvert(data));
            if (converter == null)
            {
                return Obfuscation.ObfuscateDefault(data);
            }

            try
            {
                return converter.ObfuscateToString(data, converter.DefaultObfuscationType());
            }
            catch (Exception)
            {
                // The exception itself is dropped; only the converter and value type names reach
                // the warning log.
                Log.AppInfo.Warn($"Converter {converter.GetType().Name} failed to convert type {data.GetType().Name}.");
                return Obfuscation.ObfuscateDefault(data);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SensitiveAttribute : ConverterAttribute
    {
        public SensitiveAttribute()
        {
        }

        /// <summary>
        /// Each read builds a new converter, so the resolver below attaches two separate instances
        /// to one property.
        /// </summary>
        public override JsonConverter Converter => new JsonSensitiveConverter();
    }

    public class SensitiveAttributeContractResolver : DefaultContractResolver
    {
        public SensitiveAttributeContractResolver()
        {
        }

        [NotNull]
        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            var result = base.CreateObjectContract(objectType);

            // Only readable properties are considered, so write-only members never get the
            // converter.
            var properties = result.Properties.Where(x => x.Readable).ToList();

            // Members that resolve as runtime properties are handled here; fields are handled by
            // the second loop.
            var propertyMembers = properties.Where(x => objectType.GetRuntimeProperty(x.UnderlyingName) != null);
            foreach (var prop in propertyMembers)
            {
                // Interface declarations of the member come first; the type's own or inherited declaration is
                // appended last. Absent declarations are null and filtered out below.
                var finalProps = new List<PropertyInfo>(objectType.GetTypeInfo().ImplementedInterfaces.Select(i => i.GetTypeInfo().GetDeclaredProperty(prop.UnderlyingName)))
                {
                    objectType.GetRuntimeProperty(prop.UnderlyingName)
                };

                // The attribute is read from the first non-null declaration in that order that carries it, with
                // inherited attributes included.
                var attr = finalProps.Where(x => x != null).SelectMany(x => x.GetCustomAttributes(typeof(SensitiveAttribute), true).Cast<SensitiveAttribute>()).FirstOrDefault(x => x != null);

                if (attr != null)
                {
                    prop.Converter = attr.Converter;
                    prop.MemberConverter = attr.Converter;
                }
            }

            var memberProperties = properties.Where(x => objectType.GetRuntimeField(x.UnderlyingName) != null);
            foreach (var prop in memberProperties)
            {
                var finalFields = new List<FieldInfo>(objectType.GetTypeInfo().ImplementedInterfaces.Select(i => i.GetTypeInfo().GetDeclaredField(prop.UnderlyingName)))
                {
                    objectType.GetRuntimeField(prop.UnderlyingName)
                };

                // Unlike the property loop, this reads the attributes of the first non-null
                // declaration only and takes the first of those, rather than searching every
                // declaration.
                var attr = finalFields.Where(x => x != null).Select(x => x.GetCustomAttributes(typeof(SensitiveAttribute), true).Cast<SensitiveAttribute>()).FirstOrDefault()?.FirstOrDefault(x => x != null);

                if (attr != null)
                {
                    prop.Converter = attr.Converter;
                    prop.MemberConverter = attr.Converter;
                }
            }

            return result;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var prop = base.CreateProperty(member, memberSerialization);

            // Set on each property, so these values take effect over whatever the serializer using
            // this resolver was configured with.
            prop.NullValueHandling = Log.SerializerSettings.NullValueHandling;
            prop.DefaultValueHandling = Log.SerializerSettings.DefaultValueHandling;
            prop.ReferenceLoopHandling = Log.SerializerSettings.ReferenceLoopHandling;

            // The predicate receives the object that owns the property, not the property's value.
            prop.ShouldSerialize = instance => instance != null;

            return prop;
        }
    }
}
