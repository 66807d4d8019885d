/*
 * Base attribute whose subclasses each supply a Json.NET converter through Converter.
 */
using Newtonsoft.Json;
using System;

namespace Fenvivia.Common.Logging
{
    public abstract class ConverterAttribute : Attribute
    {
        public abstract JsonConverter Converter { get; }
    }
}
