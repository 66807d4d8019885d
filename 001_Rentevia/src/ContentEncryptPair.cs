/*
 * Immutable pair of a content value and an encrypt value that compares by value rather than by
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class ContentEncryptPair<T0, T1>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T0 contentValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T1 encryptValue;

    [DebuggerHidden]
    public ContentEncryptPair(T0 content, T1 encrypt)
    {
        contentValue = content;
        encryptValue = encrypt;
    }

    public T0 content
    {
        get { return contentValue; }
    }

    public T1 encrypt
    {
        get { return encryptValue; }
    }

    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        ContentEncryptPair<T0, T1> other = obj as ContentEncryptPair<T0, T1>;
        // Only a pair with exactly the same type arguments can match, because the as-cast yields
        // null otherwise; each member is then compared with its type's default comparer.
        return (object) this == (object) other || other != null && EqualityComparer<T0>.Default.Equals(contentValue, other.contentValue) && EqualityComparer<T1>.Default.Equals(encryptValue, other.encryptValue);
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        // Combines the two member hashes with a fixed seed and multiplier, so pairs that are
        // Equals get equal hashes; null members hash as 0.
        return (unchecked((1776980758*-1521134295) + EqualityComparer<T0>.Default.GetHashCode(contentValue))*-1521134295 + EqualityComparer<T1>.Default.GetHashCode(encryptValue));
    }

    [DebuggerHidden]
    public override string ToString()
    {
        // Null members print as empty text; for example, a null content with encrypt 5 gives "{
        // content = , encrypt = 5 }".
        return string.Format((IFormatProvider) null, "{{ content = {0}, encrypt = {1} }}", new object[2]
        {
            contentValue != null ? contentValue.ToString() : (string) null, encryptValue != null ? encryptValue.ToString() : (string) null
        });
    }
}
