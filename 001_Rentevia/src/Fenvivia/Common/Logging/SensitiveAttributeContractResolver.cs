using System.Linq;
using System.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fenvivia.Common.Logging
{
    /// <summary>
    /// Copies the masking converter of members marked with SensitiveAttribute onto their JSON
    /// properties, so those values go through it instead of being written as they are.
    /// </summary>
    public class SensitiveAttributeContractResolver : DefaultContractResolver
    {
        protected override JsonObjectContract CreateObjectContract(System.Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);
            var properties = contract.Properties.Where(x => !x.Ignored).ToList();

            foreach (var property in properties.Where(p => p.UnderlyingName != null))
            {
                // Declared properties on implemented interfaces are checked before the declaration
                // of the type that declares the member (the type itself or a base class), and the
                // first attribute found is used; with none found the member keeps its default
                // converter.
                var attribute = objectType.GetTypeInfo()
                    .ImplementedInterfaces
                    .Select(i => i.GetTypeInfo().GetDeclaredProperty(property.UnderlyingName))
                    .Concat(new[] { property.DeclaringType.GetTypeInfo().GetDeclaredProperty(property.UnderlyingName) })
                    .Where(x => x != null)
                    .SelectMany(x => x.GetCustomAttributes<SensitiveAttribute>(false))
                    .FirstOrDefault(x => x != null);

                if (attribute != null)
                {
                    property.Converter = attribute.Converter;
                    // Both converter slots are set so either one used by the serializer masks the
                    // value.
                    property.MemberConverter = attribute.Converter;
                }
            }

            // Same lookup for fields; a field attribute applied here replaces one found for a
            // property of the same name.
            foreach (var property in properties.Where(p => p.UnderlyingName != null))
            {
                var attribute = objectType.GetTypeInfo()
                    .ImplementedInterfaces
                    .Select(i => i.GetTypeInfo().GetDeclaredField(property.UnderlyingName))
                    .Concat(new[] { property.DeclaringType.GetTypeInfo().GetDeclaredField(property.UnderlyingName) })
                    .Where(x => x != null)
                    .SelectMany(x => x.GetCustomAttributes<SensitiveAttribute>(false))
                    .FirstOrDefault(x => x != null);

                if (attribute != null)
                {
                    property.Converter = attribute.Converter;
                    property.MemberConverter = attribute.Converter;
                }
            }

            return contract;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            // Per-property settings copy the shared log settings so every member follows them even
            // under a different serializer.
            property.NullValueHandling = Log.SerializerSettings.NullValueHandling;
            property.DefaultValueHandling = Log.SerializerSettings.DefaultValueHandling;
            property.ReferenceLoopHandling = Log.SerializerSettings.ReferenceLoopHandling;
            // Every property is written regardless of any ShouldSerialize condition on the type.
            property.ShouldSerialize = o => true;

            return property;
        }
    }
}
