/*
 * Finds and instantiates concrete classes that derive from or are assignable to T in the loaded,
 * non-dynamic assemblies. It also reads enum-like static fields and looks up types by full name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Rentevia.Common
{
    public static class ReflectionUtils
    {
        public static IEnumerable<T> GetInstancesOfType<T>(params object[] constructorArgs)
        {
            // The outer SelectMany is deferred, so each enumeration of the result rescans the
            // assemblies and creates new instances. Activator throws if no constructor fits
            // constructorArgs.
            var instances = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a => GetLoadableExportedTypes(a)
                    .Select(t => t.GetTypeInfo())
                    .Where(t => IsLoadable(() => t.IsClass && !t.IsAbstract && (t.IsSubclassOf(typeof(T)) || typeof(T).GetTypeInfo().IsAssignableFrom(t))))
                    .Select(t => (T)Activator.CreateInstance(t.AsType(), constructorArgs))
                    .ToList());

            return instances;
        }

        /// <summary>
        /// Where some types can't be loaded (types built on WPF, under a runtime without it), only
        /// the others are looked at.
        /// </summary>
        private static IEnumerable<Type> GetLoadableExportedTypes(Assembly assembly)
        {
            try
            {
                return assembly.ExportedTypes;
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null && t.IsVisible);
            }
        }

        /// <summary>
        /// A type whose check throws TypeLoadException is skipped instead of failing the whole
        /// scan.
        /// </summary>
        private static bool IsLoadable(Func<bool> check)
        {
            try
            {
                return check();
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        /// <summary>
        /// Collects the public static fields typed exactly as T, read with a null instance. The
        /// list is empty if there are none.
        /// </summary>
        public static IEnumerable<T> GetEnumerableOfEnumClassValues<T>()
        {
            return typeof(T).GetRuntimeFields().Where(f => f.IsStatic && f.IsPublic && f.FieldType == typeof(T)).Select(x => (T)x.GetValue(null)).ToList();
        }

        /// <summary>
        /// The first assembly that resolves the name wins; the result is null if none does.
        /// </summary>
        public static Type GetTypeByName(string fullTypeName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetType(fullTypeName)).FirstOrDefault(x => x != null);
        }
    }
}
