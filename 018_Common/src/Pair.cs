/*
 * Immutable pair of two values that compares by content, so it can serve as a dictionary or set
 * key.
 */
using System.Collections.Generic;

internal sealed class Pair<T, T1>
{
    private readonly T _item1;
    private readonly T1 _item2;

    public Pair(T item1, T1 item2)
    {
        _item1 = item1;
        _item2 = item2;
    }

    public T GetFirst() => _item1;

    public T1 GetSecond() => _item2;

    public override bool Equals(object obj)
    {
        var tuple = obj as Pair<T, T1>;
        // Both items use their type's default comparer, so null items are allowed and equal nulls
        // match. GetHashCode uses the same comparers, which keeps it consistent with Equals.
        return tuple != null && EqualityComparer<T>.Default.Equals(_item1, tuple._item1) && EqualityComparer<T1>.Default.Equals(_item2, tuple._item2);
    }

    public override int GetHashCode()
    {
        return (-738561389 + EqualityComparer<T>.Default.GetHashCode(_item1)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(_item2);
    }

    public override string ToString()
    {
        return $"({_item1}, {_item2})";
    }
}
