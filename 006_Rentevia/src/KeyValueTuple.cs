using System;
using System.Diagnostics;
using System.Collections.Generic;

/// <summary>
/// Represents a key/value pair.
/// </summary>
/// <typeparam name="T0">The type of the key.</typeparam>
/// <typeparam name="T1">The type of the value.</typeparam>
internal sealed class KeyValueTuple<T0, T1>
{
    /// <summary>
    /// Gets the key.
    /// </summary>
    /// <value>The instance's key.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public T0 Key { get; }
    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <value>The instance's value</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public T1 Value { get; }
    /// <summary>
    /// Key and value are set once here and never change, so the hash stays stable while the pair is
    /// held in a hash set or used as a dictionary key.
    /// </summary>
    [DebuggerHidden]
    public KeyValueTuple(T0 key, T1 value)
    {
    Key = key;
    Value = value;}
    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        var pair = obj as KeyValueTuple<T0, T1>;
        // Equality needs the same closed generic type; a pair with other type arguments, or null,
        // is never equal.
        return pair != null && EqualityComparer<T0>.Default.Equals(Key, pair.Key) && EqualityComparer<T1>.Default.Equals(Value, pair.Value);
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        // Equal key and value always give an equal hash; the sum and product may overflow and
        // wrap, since the project does not check arithmetic by default.
        return (2118888070 + EqualityComparer<T0>.Default.GetHashCode(Key)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(Value);
    }

    [DebuggerHidden]
    public override string ToString()
    {
        // A null key or value prints as empty, so a pair of two nulls renders "[, ]".
        return $"[{Key?.ToString()}, {Value?.ToString()}]";
    }
}
