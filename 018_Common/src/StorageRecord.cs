/// <summary>
/// Immutable value triple with structural equality over all three fields. Field order affects the
/// hash.
/// </summary>
internal sealed class StorageRecord<T0, T1, T2>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly T0 target;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly T1 persistanceType;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly T2 stored;

    [System.Diagnostics.DebuggerHidden]
    public StorageRecord(T0 target, T1 persistanceType, T2 stored)
    {
        this.target = target;
        this.persistanceType = persistanceType;
        this.stored = stored;
    }

    public T0 Target { get { return target; } }
    public T1 PersistanceType { get { return persistanceType; } }
    public T2 Stored { get { return stored; } }

    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object obj)
    {
        var other = obj as StorageRecord<T0, T1, T2>;
        return other != null &&
               System.Collections.Generic.EqualityComparer<T0>.Default.Equals(this.target, other.target) &&
               System.Collections.Generic.EqualityComparer<T1>.Default.Equals(this.persistanceType, other.persistanceType) &&
               System.Collections.Generic.EqualityComparer<T2>.Default.Equals(this.stored, other.stored);
    }

    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode()
    {
        // Each field is mixed in turn as (h + x) * -1521134295 with unchecked wraparound, so the
        // same values in a different order hash differently.
        return ((-2097665724 + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(this.target)) * -1521134295 + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(this.persistanceType)) * -1521134295 + System.Collections.Generic.EqualityComparer<T2>.Default.GetHashCode(this.stored);
    }

    [System.Diagnostics.DebuggerHidden]
    public override string ToString()
    {
        // Null fields reach the format as null and are not dereferenced.
        return string.Format(null, StringDecoder.it(1884245951), this.target?.ToString(), this.persistanceType?.ToString(), this.stored?.ToString());
    }
}
