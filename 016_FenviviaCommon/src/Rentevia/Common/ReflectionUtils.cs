/*
 * Reflection helpers over the assemblies loaded in the current AppDomain: one creates an instance
 * of each concrete exported class assignable to T, one collects T's public static fields of type
 * T, and one finds a type by its full name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rentevia.Core.Annotations;

namespace Rentevia.Common
{
  public static class ReflectionUtils
  {
    [NotNull]
    public static IEnumerable<T> GetInstancesOfType<T>(params object[] constructorArgs)
    {
      // Dynamic assemblies are skipped, and every match gets the same constructorArgs. Only each
      // assembly's inner list is built eagerly; the outer sequence is lazy, so instances are
      // created again each time the result is enumerated.
      var derivedTypes = AppDomain.CurrentDomain.GetAssemblies()
        .Where(assembly => !assembly.IsDynamic)
        .SelectMany(assembly => assembly.ExportedTypes
          .Select(input => input.GetTypeInfo())
          .Where(info => info.IsClass && !info.IsAbstract && (info.IsSubclassOf(typeof(T)) || typeof(T).GetTypeInfo().IsAssignableFrom(info)))
          .Select(info => (T) Activator.CreateInstance(info.AsType(), constructorArgs))
          .ToList());

      return derivedTypes;
    }

    [NotNull]
    public static IEnumerable<T> GetEnumerableOfEnumClassValues<T>()
    {
      var items = typeof(T).GetRuntimeFields()
        .Where(field => field.IsStatic && field.IsPublic && field.FieldType == typeof(T))
        .Select(field => (T) field.GetValue(null))
        .ToList();

      return items;
    }

    [CanBeNull]
    public static Type GetTypeByName([NotNull] string fullTypeName)
    {
      // Assemblies are searched in GetAssemblies order; the first match wins, and null comes back
      // when none defines the name.
      return AppDomain.CurrentDomain.GetAssemblies()
        .Select(assembly => assembly.GetType(fullTypeName))
        .FirstOrDefault(type => type != null);
    }
  }
}
