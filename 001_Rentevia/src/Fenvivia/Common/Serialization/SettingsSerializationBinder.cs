using System;
using System.Linq;
using Newtonsoft.Json.Serialization;

namespace Fenvivia.Common.Serialization
{
    /// <summary>
    /// Writes the "$type" of stored settings without an assembly name and finds it again among the
    /// loaded assemblies, so stored settings still load when the program's assembly is renamed.
    /// </summary>
    public class SettingsSerializationBinder : ISerializationBinder
    {
        private readonly DefaultSerializationBinder _default = new DefaultSerializationBinder();

        public void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            assemblyName = null;
            typeName = serializedType.FullName;
        }

        public Type BindToType(string assemblyName, string typeName)
        {
            if (assemblyName != null)
            {
                return _default.BindToType(assemblyName, typeName);
            }

            return AppDomain.CurrentDomain.GetAssemblies()
                       .Select(assembly => assembly.GetType(typeName, false))
                       .FirstOrDefault(type => type != null)
                   ?? throw new ArgumentException($"Settings type {typeName} not found");
        }
    }
}
