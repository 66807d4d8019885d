/// <summary>
/// Immutable pair of target and persistence type with value equality, so it can serve as a lookup
/// key.
/// </summary>
internal sealed class PersistenceTarget<T0, T1>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly T0 target;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly T1 persistanceType;

    [System.Diagnostics.DebuggerHidden]
    public PersistenceTarget(T0 target, T1 persistanceType)
    {
        this.target = target;
        this.persistanceType = persistanceType;
    }

    public T0 Target { get { return target; } }
    public T1 PersistanceType { get { return persistanceType; } }

    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object obj)
    {
        var other = obj as PersistenceTarget<T0, T1>;
        // Equal only when the other object is exactly the same closed generic type; for null or a
        // different type the "as" cast gives null and Equals returns false.
        return other != null &&
               System.Collections.Generic.EqualityComparer<T0>.Default.Equals(this.target, other.target) &&
               System.Collections.Generic.EqualityComparer<T1>.Default.Equals(this.persistanceType, other.persistanceType);
    }

    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode()
    {
        // Same mixing scheme as the other records but with its own starting constant, so equal
        // field values here usually hash differently from a FolderPair.
        return (-1314610918 + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(this.target)) * -1521134295 + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(this.persistanceType);
    }

    [System.Diagnostics.DebuggerHidden]
    public override string ToString()
    {
        return string.Format(null, StringDecoder.it(1884245615), this.target?.ToString(), this.persistanceType?.ToString());
    }
}
