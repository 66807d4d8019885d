/*
 * Immutable pair with value equality. Two pairs are equal when both members are equal under the
 * default comparers, and equal pairs produce equal hashes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;


// ReSharper disable once CheckNamespace
internal sealed class Pair<T0, T1>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T0 _first;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T1 _second;

	[DebuggerHidden]
	public Pair(T0 first, T1 second)
	{
		_first = first;
		_second = second;
	}

	public T0 First()
	{
		return _first;
	}

	public T1 Second()
	{
		return _second;
	}

	[DebuggerHidden]
	public override bool Equals(object obj)
	{
		var other = obj as Pair<T0, T1>;
		return other != null &&
		       EqualityComparer<T0>.Default.Equals(_first, other._first) &&
		       EqualityComparer<T1>.Default.Equals(_second, other._second);
	}

	[DebuggerHidden]
	public override int GetHashCode()
	{
		// The seed and multiplier mix the two hashes in order, so swapping the members usually
		// changes the result.
		var num = -738561389 + EqualityComparer<T0>.Default.GetHashCode(_first);
		num = num * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(_second);
		return num;
	}

	[DebuggerHidden]
	public override string ToString()
	{
		// A null member formats as an empty string, so ToString does not throw on nulls.
		return string.Format(null, StringResources.GetString(-1394396510), _first?.ToString(), _second?.ToString());
	}
}
