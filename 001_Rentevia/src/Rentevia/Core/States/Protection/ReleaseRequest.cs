/*
 * Outcome of an unlock prompt: entered input with its method, a cancel, or an ignore. It can only
 * be created through the three factory methods, so exactly one of these cases holds.
 */
namespace Rentevia.Core.States.Protection
{
    public class ReleaseRequest
    {
        private ReleaseRequest(string value, ProtectionService.Method protectionMethod)
        {
            Value = value;
            ProtectionMethod = protectionMethod;
        }

        private ReleaseRequest(ProtectionService.Method protectionMethod, bool canceled, bool ignored)
        {
            ProtectionMethod = protectionMethod;
            Canceled = canceled;
            Ignored = ignored;
        }

        public string Value { get; private set; }
        public ProtectionService.Method ProtectionMethod { get; }
        public bool Canceled { get; private set; }
        public bool Ignored { get; }
        /// <summary>
        /// True only for InputResult instances. Cancel and ignore results carry Method None and a
        /// null Value.
        /// </summary>
        public bool HasInput => !Canceled && !Ignored;

        public static ReleaseRequest InputResult(string value, ProtectionService.Method protectionMethod)
        {
            return new ReleaseRequest(value, protectionMethod);
        }

        public static ReleaseRequest CancelResult()
        {
            return new ReleaseRequest(ProtectionService.Method.None, true, false);
        }

        public static ReleaseRequest IgnoreResult()
        {
            return new ReleaseRequest(ProtectionService.Method.None, false, true);
        }
    }
}
