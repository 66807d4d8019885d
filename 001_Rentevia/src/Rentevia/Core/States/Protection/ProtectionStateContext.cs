/*
 * Pairs a ProtectionState with its ProtectionContext snapshot. Both are set once in the
 * constructor.
 */
namespace Rentevia.Core.States.Protection
{
    public class ProtectionStateContext
    {
        public ProtectionStateContext(ProtectionState state, ProtectionContext context)
        {
            State = state;
            Context = context;
        }

        public ProtectionContext Context { get; }
        public ProtectionState State { get; }
    }
}
