using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Cache;

/// <summary>
/// Node in a tree of cached values keyed by path segment. The full path joins the ancestors' keys
/// from the root down.
/// </summary>
internal sealed class CacheNode<T>
{
  /// <summary>
  /// A static field in a generic class, so each closed type T has its own counter. Interlocked
  /// keeps the numbers unique and increasing across threads.
  /// </summary>
  private static long nextId;

  public readonly string Key;

  private long sequenceNumber;

  /// <summary>
  /// The cached value or <code>null</code> if the value is unknown.
  /// </summary>
  public CacheValue<T> Value;

  /// <summary>
  /// The parent cache node or <code>null</code> if this node is the root node.
  /// </summary>
  [CanBeNull] public readonly CacheNode<T> Parent;

  /// <summary>
  /// The child nodes dictionary or <code>null</code> if no child nodes are known.
  /// </summary>
  [CanBeNull]
  private Dictionary<string, CacheNode<T>> children;

  public CacheNode(string key, [CanBeNull] CacheNode<T> parent)
  {
    Key = key;
    Parent = parent;

    AssignSequenceNumber();
  }

  public long GetSequenceNumber()
  {
    return sequenceNumber;
  }

  private void SetSequenceNumber(long value)
  {
    sequenceNumber = value;
  }

  /// <summary>
  /// Calling this again gives the node a number newer than every one assigned before.
  /// </summary>
  public void AssignSequenceNumber()
  {
    SetSequenceNumber(Interlocked.Increment(ref nextId));
  }

  public void AddChild([NotNull] CacheNode<T> node)
  {
    if (children == null)
    {
      children = new Dictionary<string, CacheNode<T>>();
    }
    // Adding a key that already exists replaces the earlier child.
    children[node.Key] = node;
  }

  public bool TryGetChild([NotNull] string key, out CacheNode<T> node)
  {
    if (children == null)
    {
      node = null;
      return false;
    }

    return children.TryGetValue(key, out node);
  }

  public void RemoveChild([NotNull] string key)
  {
    if (children == null)
    {
      return;
    }

    children.Remove(key);
    // The dictionary is dropped when empty so that null keeps meaning no children are known.
    if (children.Count == 0)
    {
      children = null;
    }
  }

  public IEnumerable<CacheNode<T>> GetChildren()
  {
    return children?.Values ?? Enumerable.Empty<CacheNode<T>>();
  }

  [NotNull]
  public string GetFullPath()
  {
    if (Parent == null)
    {
      return Key;
    }

    // Recurses once per ancestor.
    return Fenvivia.Common.IO.Path.Combine(new[] { Parent.GetFullPath(), Key });
  }
}
