/*
 * Holds six values describing an application (display name, description, learn-more URL, local
 * folder root, manage URL and Url48x48) as an immutable object with value equality. Each field is
 * set once in the constructor and read back through a get-only property. Equals and GetHashCode
 * both use all six fields, so instances with equal fields compare equal and hash alike, and can
 * serve as dictionary keys or set members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

#nullable disable
/// <summary>
/// Each type parameter fixes the type of one property, so instances built with different type
/// arguments are distinct types and never compare equal.
/// </summary>
internal sealed class AppDescriptor<T0, T1, T2, T3, T4, T5>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly T0 displayName;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly T1 description;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly T2 learnMoreUrl;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly T3 localFolderRoot;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly T4 manageUrl;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly T5 url48x48;

  [DebuggerHidden]
  public AppDescriptor(T0 displayName, T1 description, T2 learnMoreUrl, T3 localFolderRoot, T4 manageUrl, T5 url48x48)
  {
    this.displayName = displayName;
    this.description = description;
    this.learnMoreUrl = learnMoreUrl;
    this.localFolderRoot = localFolderRoot;
    this.manageUrl = manageUrl;
    this.url48x48 = url48x48;
  }

  public T0 DisplayName => this.displayName;

  public T1 Description => this.description;

  public T2 LearnMoreURL => this.learnMoreUrl;

  public T3 LocalFolderRoot => this.localFolderRoot;

  public T4 ManageURL => this.manageUrl;

  public T5 Url48x48 => this.url48x48;

  [DebuggerHidden]
  public override bool Equals(object obj)
  {
    // The as-cast yields null for a null argument or for any object that is not this exact generic
    // instantiation, and the null check below then returns false.
    AppDescriptor<T0, T1, T2, T3, T4, T5> other = obj as AppDescriptor<T0, T1, T2, T3, T4, T5>;
    // EqualityComparer.Default treats two null fields as equal and a null against a non-null as
    // unequal, so null fields never cause an exception here.
    return other != null && EqualityComparer<T0>.Default.Equals(this.displayName, other.displayName) && EqualityComparer<T1>.Default.Equals(this.description, other.description) && EqualityComparer<T2>.Default.Equals(this.learnMoreUrl, other.learnMoreUrl) && EqualityComparer<T3>.Default.Equals(this.localFolderRoot, other.localFolderRoot) && EqualityComparer<T4>.Default.Equals(this.manageUrl, other.manageUrl) && EqualityComparer<T5>.Default.Equals(this.url48x48, other.url48x48);
  }

  /// <summary>
  /// Combines the six field hashes in the same order Equals compares them, multiplying the running
  /// value by a constant before adding the next one, so each field's position affects the result;
  /// null fields contribute 0.
  /// </summary>
  [DebuggerHidden]
  public override int GetHashCode() => (((((-1104686403 + EqualityComparer<T0>.Default.GetHashCode(this.displayName)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(this.description)) * -1521134295 + EqualityComparer<T2>.Default.GetHashCode(this.learnMoreUrl)) * -1521134295 + EqualityComparer<T3>.Default.GetHashCode(this.localFolderRoot)) * -1521134295 + EqualityComparer<T4>.Default.GetHashCode(this.manageUrl)) * -1521134295 + EqualityComparer<T5>.Default.GetHashCode(this.url48x48);

  /// <summary>
  /// The format string comes from StringDecoder.it; a null field is passed as null, which
  /// string.Format renders as an empty string.
  /// </summary>
  [DebuggerHidden]
  public override string ToString() => string.Format((IFormatProvider) null, StringDecoder.it(1884245725), new object[6]
  {
    (object) this.displayName?.ToString(),
    (object) this.description?.ToString(),
    (object) this.learnMoreUrl?.ToString(),
    (object) this.localFolderRoot?.ToString(),
    (object) this.manageUrl?.ToString(),
    (object) this.url48x48?.ToString()
  });
}
