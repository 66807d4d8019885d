/// <summary>
/// Immutable value pair. Equality and the hash cover both fields, so it works as a dictionary or
/// set key.
/// </summary>
internal sealed class FolderPair<T0, T1>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly T0 localFolderRoot;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    readonly T1 description;

    [System.Diagnostics.DebuggerHidden]
    public FolderPair(T0 localFolderRoot, T1 description)
    {
        this.localFolderRoot = localFolderRoot;
        this.description = description;
    }

    public T0 LocalFolderRoot { get { return localFolderRoot; } }
    public T1 Description { get { return description; } }

    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object obj)
    {
        var other = obj as FolderPair<T0, T1>;
        // A null field counts as equal to another null field, because the default comparers handle
        // null.
        return other != null &&
               System.Collections.Generic.EqualityComparer<T0>.Default.Equals(this.localFolderRoot, other.localFolderRoot) &&
               System.Collections.Generic.EqualityComparer<T1>.Default.Equals(this.description, other.description);
    }

    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode()
    {
        // Order matters: swapping the two values gives a different hash. The multiply wraps
        // silently on overflow, since the default build is unchecked.
        return (-2097606355 + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(this.localFolderRoot)) * -1521134295 + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(this.description);
    }

    [System.Diagnostics.DebuggerHidden]
    public override string ToString()
    {
        // The ?. operator hands null to the format when a field is null, so ToString never throws
        // on a null field.
        return string.Format(null, StringDecoder.it(1884245594), this.localFolderRoot?.ToString(), this.description?.ToString());
    }
}
