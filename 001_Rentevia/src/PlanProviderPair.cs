/*
 * Immutable plan and provider pair with value equality, built the same way as ContentEncryptPair.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class PlanProviderPair<T0, T1>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T0 plan;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T1 provider;

    [DebuggerHidden]
    public PlanProviderPair(T0 plan, T1 provider)
    {
        this.plan = plan;
        this.provider = provider;
    }

    public T0 Plan
    {
        get { return plan; }
    }

    public T1 Provider
    {
        get { return provider; }
    }

    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        PlanProviderPair<T0, T1> other = obj as PlanProviderPair<T0, T1>;
        // A reference match returns true at once; otherwise the other object must be this exact
        // closed type, with both members equal under their default comparers.
        return (object) this == (object) other || other != null && EqualityComparer<T0>.Default.Equals(plan, other.plan) && EqualityComparer<T1>.Default.Equals(provider, other.provider);
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        // Takes the seed times -1521134295 plus the plan hash, then multiplies by -1521134295 and
        // adds the provider hash; the unchecked block lets the constant product wrap.
        return (unchecked((-1674762044*-1521134295) + EqualityComparer<T0>.Default.GetHashCode(plan))*-1521134295 + EqualityComparer<T1>.Default.GetHashCode(provider));
    }

    [DebuggerHidden]
    public override string ToString()
    {
        // Null members print as empty text, as in "{ plan = , Provider = x }".
        return string.Format((IFormatProvider) null, "{{ plan = {0}, Provider = {1} }}", new object[2]
        {
            plan != null ? plan.ToString() : (string) null, provider != null ? provider.ToString() : (string) null
        });
    }
}
