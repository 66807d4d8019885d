using System;
using System.Reflection;

namespace Fenvivia.Common.Logging.ObfuscationConverters
{
    public abstract class BaseObfuscationConverter
    {
        /// <summary>
        /// Returns false for null. An interface target matches any type that implements it, so a
        /// List&lt;string&gt; passes an IList check.
        /// </summary>
        public bool CanObfuscate(object data) => TypeToObfuscate().GetTypeInfo().IsAssignableFrom(data?.GetType().GetTypeInfo());

        public abstract string ObfuscateToString(object toObfuscate, ObfuscationType obfuscationType);

        protected abstract Type TypeToObfuscate();

        public abstract ObfuscationType DefaultObfuscationType();
    }
}
