/*
 * Marks a property or field as sensitive. Its Converter property returns a new
 * JsonSensitiveConverter on each access.
 */
using System;
using Newtonsoft.Json;
using Fenvivia.Common.Logging.ObfuscationConverters;

namespace Fenvivia.Common.Logging
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class SensitiveAttribute : ConverterAttribute
    {
        public override JsonConverter Converter => new JsonSensitiveConverter();
    }
}
