/*
 * Entry points for masked logging. One points JSON serialization at
 * SensitiveAttributeContractResolver; the other masks any object through the first matching
 * converter.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Fenvivia.Common.Logging.ObfuscationConverters;

namespace Fenvivia.Common.Logging
{
    public static class ObfuscationExtensions
    {
        public static JsonSerializerSettings ObfuscationAware(this JsonSerializerSettings settings)
        {
            // Any contract resolver already set on the settings is replaced, and the same instance
            // is returned for chaining.
            settings.ContractResolver = new SensitiveAttributeContractResolver();
            return settings;
        }

        public static string ToObfuscatedString(this object data)
        {
            if (data == null)
            {
                return Obfuscation.Empty((object)null);
            }
            BaseObfuscationConverter obfuscator = Obfuscation.Converters().FirstOrDefault((BaseObfuscationConverter c) => c.CanObfuscate(data));
            if (obfuscator == null)
            {
                return Obfuscation.Empty(data);
            }
            try
            {
                return obfuscator.ObfuscateToString(data, obfuscator.DefaultObfuscationType());
            }
            catch (Exception)
            {
                Log.AppInfo.Warn("Obfuscation Failed: Failed obfuscating object " + data.GetType().Name, (object)null);
                return Obfuscation.Empty(data);
            }
        }
    }
}
