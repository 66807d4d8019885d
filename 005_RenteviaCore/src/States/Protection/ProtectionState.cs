/*
 * Holds snapshots and results for the protection flow. ProtectionContext copies values from
 * IProtectionSettings once and works out which unlock methods to offer. ProtectionStateContext
 * pairs that context with a ProtectionState. ReleaseRequest records the outcome of a prompt: a
 * value entered with a method, a cancel, or an ignore.
 */
namespace Rentevia.Core.States.Protection
{
    using System.Security;

    public class ProtectionContext
    {
        /// <summary>
        /// Values are copied once, so later changes to the settings are not reflected. A null
        /// settings argument throws on the first read.
        /// </summary>
        public ProtectionContext(IProtectionSettings settings, bool isValidating)
        {
            this.LastProtectionMethod = settings.LastProtectionMethod;
            this.AvailableProtectionMethods = FilterByAllowedMethods(settings);
            this.MaxAttempts = settings.MaxAttempts;
            this.FailedAttempts = settings.FailedAttempts;
            this.IsValidating = isValidating;
        }

        public ProtectionService.Method LastProtectionMethod { get; private set; }

        public ProtectionService.Method AvailableProtectionMethods { get; private set; }

        public int MaxAttempts { get; private set; }

        public int FailedAttempts { get; private set; }

        public bool TooManyWrongAttempts
        {
            get
            {
                // For example, 3 failures with MaxAttempts 3 gives true. A MaxAttempts of 0 or
                // less makes this true even with no failures.
                return this.FailedAttempts >= this.MaxAttempts;
            }
        }

        public bool IsValidating { get; private set; }

        /// <summary>
        /// Builds a flag set in which passphrase is offered only if neither passcode nor
        /// fingerprint is enabled. Once failures reach the limit, only passphrase remains, and only
        /// if it is enabled. For example, with passphrase and fingerprint enabled and 1 of 5
        /// failures the result is Fingerprint, while with 5 of 5 it is Passphrase. With passphrase
        /// disabled at the limit, the result is None.
        /// </summary>
        private static ProtectionService.Method FilterByAllowedMethods(IProtectionSettings settings)
        {
            var result = ProtectionService.Method.None;

            if (settings.IsPassphraseProtectionEnabled)
            {
                result |= ProtectionService.Method.Passphrase;
            }

            // only passphrase authentication allowed when failed attempts >= max attempts
            if (settings.FailedAttempts >= settings.MaxAttempts)
            {
                return result;
            }

            if (settings.IsPasscodeProtectionEnabled)
            {
                result |= ProtectionService.Method.Passcode;

                result &= ~ProtectionService.Method.Passphrase;
            }

            if (settings.IsFingerprintProtectionEnabled)
            {
                result |= ProtectionService.Method.Fingerprint;

                result &= ~ProtectionService.Method.Passphrase;
            }

            return result;
        }
    }

    public class ProtectionStateContext
    {
        public ProtectionStateContext(ProtectionState state, ProtectionContext context)
        {
            this.State = state;
            this.Context = context;
        }

        public ProtectionContext Context { get; private set; }

        public ProtectionState State { get; private set; }
    }

    /// <summary>
    /// Instances can be built only through the three static factories, since both constructors are
    /// private. For canceled or ignored results, Value is null and ProtectionMethod is None, and
    /// HasInput is true only for results from InputResult.
    /// </summary>
    public class ReleaseRequest
    {
        private ReleaseRequest(string value, ProtectionService.Method protectionMethod)
        {
            this.Value = value;
            this.ProtectionMethod = protectionMethod;
        }

        private ReleaseRequest(ProtectionService.Method method, bool canceled, bool ignored)
        {
            this.ProtectionMethod = method;
            this.Canceled = canceled;
            this.Ignored = ignored;
        }

        public string Value { get; private set; }

        public ProtectionService.Method ProtectionMethod { get; private set; }

        public bool Canceled { get; private set; }

        public bool Ignored { get; private set; }

        public bool HasInput
        {
            get
            {
                return !this.Canceled && !this.Ignored;
            }
        }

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
