using System;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Represents a state together with event arguments.
/// </summary>
/// <typeparam name="T0">The type of the state.</typeparam>
/// <typeparam name="T1">The type of the event arguments.</typeparam>
internal sealed class StateAndArgs<T0, T1>
{
    /// <summary>
    /// The state.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public T0 state { get; }
    /// <summary>
    /// The event arguments.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public T1 EventArgs { get; }
    /// <summary>
    /// State and arguments are fixed at construction, so the hash stays stable while the instance
    /// is stored in hashed collections.
    /// </summary>
    [DebuggerHidden]
    public StateAndArgs(T0 state, T1 args)
    {
    this.state = state;
    EventArgs = args;}
    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        var args = obj as StateAndArgs<T0, T1>;
        // Instances are compared by value: both members must match under their types' default
        // equality comparers.
        return args != null && EqualityComparer<T0>.Default.Equals(state, args.state) && EqualityComparer<T1>.Default.Equals(EventArgs, args.EventArgs);
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        // The seed differs from KeyValueTuple's, so a pair and a StateAndArgs holding the same two
        // values usually hash apart.
        return (685376148 + EqualityComparer<T0>.Default.GetHashCode(state)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(EventArgs);
    }

    [DebuggerHidden]
    public override string ToString()
    {
        // Null members print as empty, giving "(; )" when both are null.
        return $"({state?.ToString()}; {EventArgs?.ToString()})";
    }
}
