/*
 * Abstract attribute base whose subclasses each supply a Newtonsoft.Json converter through
 * Converter.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Fenvivia.Common.Logging
{
    [SuppressMessage("ReSharper", "NotResolvedInText")]
    public abstract class ConverterAttribute : System.Attribute
    {
        public abstract JsonConverter Converter { get; }
    }
}
