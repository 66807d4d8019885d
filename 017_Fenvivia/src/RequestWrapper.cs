/*
 * Wraps one value so the wrapper compares, hashes and prints by that value. Two wrappers are equal
 * when their requests are equal under EqualityComparer<T0>.Default.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;


// ReSharper disable once CheckNamespace
internal sealed class RequestWrapper<T0>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly T0 _request;

	[DebuggerHidden]
	public RequestWrapper(T0 request)
	{
		_request = request;
	}

	public T0 Request
	{
		get { return _request; }
	}

	[DebuggerHidden]
	public override bool Equals(object obj)
	{
		var other = obj as RequestWrapper<T0>;
		return other != null &&
		       EqualityComparer<T0>.Default.Equals(_request, other._request);
	}

	[DebuggerHidden]
	public override int GetHashCode()
	{
		// A null request hashes to the constant alone, since the default comparer returns 0 for
		// null.
		return 1570517776 + EqualityComparer<T0>.Default.GetHashCode(_request);
	}

	[DebuggerHidden]
	public override string ToString()
	{
		return string.Format(null, StringResources.GetString(-1394396529), _request?.ToString());
	}
}
