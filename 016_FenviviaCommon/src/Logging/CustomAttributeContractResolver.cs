/*
 * Configures Json.NET contracts so that null and default-valued members are left out, and enum
 * members take the converter from a ConverterAttribute on the matching property or field.
 * CreateObjectContract runs after the base resolver has built each entry through CreateProperty,
 * then adjusts those entries.
 */
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Fenvivia.Common.Logging {
  public class CustomAttributeContractResolver : DefaultContractResolver {
    public CustomAttributeContractResolver() {
    }

    protected override JsonObjectContract CreateObjectContract(Type objectType) {
      var ret = base.CreateObjectContract(objectType);
      var candidate = ret.Properties.Where(pr => pr.PropertyType.GetTypeInfo().IsEnum && !pr.PropertyType.GetTypeInfo().IsGenericType).ToList();
      // GetDeclaredProperty sees only members declared on objectType itself, so inherited enum
      // members keep the default converter.
      foreach (var j in candidate.Where(pr => objectType.GetTypeInfo().GetDeclaredProperty(pr.UnderlyingName) != null)) {
        var att = objectType.GetTypeInfo().GetDeclaredProperty(j.UnderlyingName)?.GetCustomAttributes(typeof(ConverterAttribute), true).FirstOrDefault() as ConverterAttribute;
        if (att != null) {
#pragma warning disable CS0618 // Type or member is obsolete
          j.Converter = att.Converter;
          j.MemberConverter = att.Converter;
#pragma warning restore CS0618 // Type or member is obsolete
        }
      }
      // Fields get the same pass, so a name matching both a property and a field ends with the
      // field's converter.
      foreach (var i in candidate.Where(pr => objectType.GetTypeInfo().GetDeclaredField(pr.UnderlyingName) != null)) {
        var att = objectType.GetTypeInfo().GetDeclaredField(i.UnderlyingName)?.GetCustomAttributes(typeof(ConverterAttribute), true).FirstOrDefault() as ConverterAttribute;
        if (att != null) {
#pragma warning disable CS0618 // Type or member is obsolete
          i.Converter = att.Converter;
          i.MemberConverter = att.Converter;
#pragma warning restore CS0618 // Type or member is obsolete
        }
      }
      return ret;
    }

    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
      var ret = base.CreateProperty(member, memberSerialization);
      ret.NullValueHandling = NullValueHandling.Ignore;
      ret.DefaultValueHandling = DefaultValueHandling.Ignore;
      // Json.NET passes the owning instance here, not the member value.
      ret.ShouldSerialize = x => { return x != null; };
      return ret;
    }
  }
}
