using System;

namespace Rentevia.Core.Annotations
{
  /// <summary>
  /// Marks an element whose value is never null; for code inspection only, no behavior of its own.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter)]
  public sealed class NotNullAttribute : Attribute
  {
  }

  /// <summary>
  /// Marks an element whose value may be null; for code inspection only, no behavior of its own.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter)]
  public sealed class CanBeNullAttribute : Attribute
  {
  }

  /// <summary>
  /// Marks a symbol that is used without a visible reference (reflection, binding, serialization).
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  public sealed class UsedImplicitlyAttribute : Attribute
  {
  }

  /// <summary>
  /// Marks a parameter that holds a path to a file or folder; base of the path-like MVC attributes.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public class PathReferenceAttribute : Attribute
  {
  }
}
