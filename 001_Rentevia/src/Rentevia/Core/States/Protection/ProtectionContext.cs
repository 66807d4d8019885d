/*
 * Takes a snapshot of the protection settings when it is built, together with whether a check is
 * in progress. It works out the unlock methods to offer as a flags value. Later changes to the
 * settings do not change an existing instance.
 */
namespace Rentevia.Core.States.Protection
{
    public class ProtectionContext
    {
        public ProtectionContext(IProtectionSettings settings, bool isValidating)
        {
            LastProtectionMethod = settings.LastProtectionMethod;
            AvailableProtectionMethods = GetProtectionMethods(settings);
            MaxAttempts = settings.MaxAttempts;
            FailedAttempts = settings.FailedAttempts;
            IsValidating = isValidating;
        }

        public ProtectionService.Method LastProtectionMethod { get; }
        public ProtectionService.Method AvailableProtectionMethods { get; private set; }
        public int MaxAttempts { get; }
        public int FailedAttempts { get; }
        /// <summary>
        /// Uses the same threshold as GetProtectionMethods. A MaxAttempts of 0 makes this true at
        /// once.
        /// </summary>
        public bool TooManyWrongAttempts => FailedAttempts >= MaxAttempts;
        public bool IsValidating { get; }

        /// <summary>
        /// A lockout gives None. Passphrase is kept only when neither passcode nor fingerprint is
        /// on, and SSO removes fingerprint. For example, passcode plus fingerprint plus SSO gives
        /// Passcode alone, and passphrase plus fingerprint gives Fingerprint.
        /// </summary>
        private static ProtectionService.Method GetProtectionMethods(IProtectionSettings settings)
        {
            var method = ProtectionService.Method.None;
            if (settings.FailedAttempts >= settings.MaxAttempts)
                return method;

            if (settings.IsPassphraseProtectionEnabled)
                method = ProtectionService.Method.Passphrase;

            if (settings.IsPasscodeProtectionEnabled)
            {
                method |= ProtectionService.Method.Passcode;
                method &= ~ProtectionService.Method.Passphrase;
            }

            if (settings.IsFingerprintProtectionEnabled)
            {
                method |= ProtectionService.Method.Fingerprint;
                method &= ~ProtectionService.Method.Passphrase;
            }

            if (settings.IsSSO)
                method &= ~ProtectionService.Method.Fingerprint;

            return method;
        }
    }
}
