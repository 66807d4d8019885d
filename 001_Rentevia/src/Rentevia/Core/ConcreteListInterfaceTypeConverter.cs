using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rentevia.Core
{
  /// <summary>
  /// Lets a property typed as a list of interfaces be read from JSON by building elements as the
  /// concrete type first.
  /// </summary>
  public class ConcreteListInterfaceTypeConverter<TConcrete, TInterface> : JsonConverter
    where TConcrete : TInterface
  {
    public override bool CanConvert(Type objectType)
    {
      // since there will be only a few objects of the type and else we would have to implement
      // these operations on the super set of the type instead of the subset, I am going to allow
      // exceptions here for operations expecting the superset to work.
      return true;
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
      if (reader.TokenType == JsonToken.Null)
      {
        return null;
      }

      List<TConcrete> list = new List<TConcrete>();
      // Populating a List<TConcrete> gives the serializer a concrete type to create for each
      // element.
      serializer.Populate(reader, list);
      // Returns a List<TInterface>, so the target property must accept that type.
      return list.Cast<TInterface>().ToList();
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
      serializer.Serialize(writer, value);
    }
  }
}
