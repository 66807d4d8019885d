/*
 * Drives the app's lock state. Release requests and lifecycle events each become a
 * ProtectionStateContext, and all of them are pushed into one BehaviorSubject that State, Context
 * and StateContext republish. A request with a protection method first emits Protected. It is then
 * checked on the task pool against the stored passcode, passphrase hash or fingerprint flag, and
 * the outcome updates the failed-attempt count. Going to the background writes ProtectionTime as
 * now plus the configured delay, and resume or foreground compare the clock with it to protect or
 * release. Apart from the current context, all state lives in the settings object.
 */
using Rentevia.Core.States.Protection;
using Fenvivia.Common.Logging;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Rentevia.Core
{
    /// <summary>
    /// Defines a reactive protection service.
    /// </summary>
    public class ProtectionService
    {
        /// <summary>
        /// The pipelines read secrets, enabled flags and the delay from this object and write
        /// FailedAttempts, LastProtectionMethod and ProtectionTime back to it.
        /// </summary>
        private readonly IProtectionSettings _settings;

        /// <summary>
        /// Readonly input subject which accepts release requests.
        /// </summary>
        private readonly Subject<ReleaseRequest> _input = new Subject<ReleaseRequest>();

        /// <summary>
        /// Readonly protection subject which exposes the current protection context.
        /// </summary>
        private readonly BehaviorSubject<ProtectionStateContext> _output = new BehaviorSubject<ProtectionStateContext>(new ProtectionStateContext(ProtectionState.Initial, null));

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lifecycleService">Shared lifecycle service instance.</param>
        /// <param name="settings">Settings implementation.</param>
        public ProtectionService(LifecycleService lifecycleService, IProtectionSettings settings)
        {
            // Every pipeline subscribes _output as its observer, so whichever emits last becomes
            // the current state. Requests are paired with the latest StateContext and pass only
            // when it is non-null. Method.None maps straight to Released, while other methods
            // record the method, emit Protected, then move to the task pool for the check. For
            // lifecycle events, resume protects once ProtectionTime has passed and foreground
            // releases while it has not. Background stores now plus the delay, terminate stores
            // now and protects, and exiting background stores now plus the delay and releases.
            _settings = settings;

            // Get all attempted input
            var valid = _input
                // Add state context to input event
                .WithLatestFrom(StateContext, Tuple.Create)
                // Only allow input while a context is present
                .Where(r => r.Item2 != null)
                // Get input back
                .Select(r => r.Item1);

            // Input without protection method releases directly.
            valid
                .Where(r => r.ProtectionMethod == Method.None)
                .Select(ReleaseResult)
                .Subscribe(_output);

            // Input with protection method is checked against the stored password.
            valid
                .Where(r => r.ProtectionMethod != Method.None)
                .Do(SetLastProtectionMethod)
                .Do(Protect)
                .ObserveOn(TaskPoolScheduler.Default)
                .Select(PasswordMatchesOrRejected)
                .Select(Result)
                .Subscribe(_output);

            // On app resume check timestamp and set protection settings to protected if timestamp not valid.
            lifecycleService.Lifecycle
                .Where(e => e == LifecycleService.Event.ApplicationResumed)
                .WithLatestFrom(StateContext, (e, context) => context)
                .Where(p => p != null)
                .Select(c => DateTime.Now)
                .Where(IsProtectionTimeExpired)
                .Select(ProtectResult)
                .Subscribe(_output);

            // Release protection when the app enters foreground within the timeout interval.
            lifecycleService.Lifecycle
                .Where(e => e == LifecycleService.Event.ApplicationWillEnterForeground)
                .WithLatestFrom(StateContext, (e, context) => context)
                .Where(p => p != null)
                .Select(c => DateTime.Now)
                .Where(IsProtectionTimeValid)
                .Select(ReleaseResult)
                .Subscribe(_output);

            // On app enter background, write protection timestamp based on protection delay
            lifecycleService.Lifecycle
                .Where(e => e == LifecycleService.Event.ApplicationEnteredBackground)
                .WithLatestFrom(StateContext, (e, context) => context)
                .Where(p => p != null)
                .Select(GetProtectionDelay)
                .Subscribe(UpdateTimestamp);

            // On app termination, write protection timestamp immediately and set protected
            lifecycleService.Lifecycle
                .Where(e => e == LifecycleService.Event.ApplicationWillTerminate)
                .Select(e => Delay.Immediately)
                .Do(UpdateProtectionTimestamp)
                .Select(ProtectResult)
                .Subscribe(_output);

            // On app exit background, write protection timestamp and set released
            lifecycleService.Lifecycle
                .Where(e => e == LifecycleService.Event.ApplicationExitedBackground)
                .Select(GetProtectionDelay)
                .Do(UpdateReleaseTimestamp)
                .Select(ReleaseResult)
                .Subscribe(_output);
        }

        /// <summary>
        /// Property for state observable.
        /// </summary>
        public IObservable<ProtectionState> State => _output
            .Select(o => o.State)
            .DistinctUntilChanged();

        /// <summary>
        /// Property for context observable.
        /// </summary>
        public IObservable<ProtectionContext> Context => _output
            .Select(o => o.Context);

        /// <summary>
        /// Property for state-context observable.
        /// </summary>
        public IObservable<ProtectionStateContext> StateContext => _output;

        /// <summary>
        /// Resets protection logic.
        /// </summary>
        /// <returns>Observable unit.</returns>
        public IObservable<Unit> Reset()
        {
            // Observable.Create makes this cold: nothing is reset until a caller subscribes, and
            // each subscription resets the settings again. IgnoreElements leaves only completion,
            // and the current value of _output is left as it was.
            var result = Observable.Create<Unit>((s) => Reset(s)).IgnoreElements();

            return result;
        }

        /// <summary>
        /// Provides an input into system.
        /// </summary>
        /// <param name="result">Input value.</param>
        public void Input(ReleaseRequest result)
        {
            // Everything up to the interim Protected emission runs synchronously inside this call
            // on the caller's thread. The password check and its final Released or Protected
            // result arrive later from the task pool because of ObserveOn.
            _input.OnNext(result);
        }

        /// <summary>
        /// Simple helper.
        /// </summary>
        /// <param name="state">Protection state.</param>
        /// <param name="updateModelCount">Update model count.</param>
        /// <returns></returns>
        private ProtectionStateContext Result(ProtectionState state, bool updateModelCount)
        {
            // Every emitted context wraps the same settings object; updateModelCount is true only
            // for the interim Protected that Protect emits.
            var result = new ProtectionStateContext(state, new ProtectionContext(_settings, updateModelCount));

            return result;
        }

        /// <summary>
        /// Password check.
        /// </summary>
        /// <param name="s">Input context.</param>
        /// <returns>Result of password check.</returns>
        private bool PasswordMatches(ReleaseRequest s)
        {
            // Null, empty or whitespace input fails for every method, fingerprint included, before
            // the switch runs, and Result(bool) then counts it as a failed attempt.
            var isEmpty = string.IsNullOrWhiteSpace(s.Value);

            if (isEmpty)
            {
                return false;
            }

            bool result;

            // Method.None cannot arrive here from the request pipeline because it is filtered out
            // earlier. Any other value, including combined flags such as Passcode | Fingerprint,
            // falls to the default branch.
            switch (s.ProtectionMethod)
            {
                case Method.Passphrase:
                    try
                    {
                        // The candidate is hashed with the stored base64 salt decoded to bytes and
                        // the stored iteration count, so the check gets slower as
                        // PassphraseKdfIterations grows. A malformed salt throws FormatException
                        // and a null salt throws ArgumentNullException, and
                        // PasswordMatchesOrRejected catches both.
                        var hashedPassword = Rentevia.Encryption.EncryptionService.Instance.GetProtectionHash(s.Value, Convert.FromBase64String(_settings.PassphraseSalt), _settings.PassphraseKdfIterations);

                        result = hashedPassword.Equals(_settings.Passphrase);
                    }
                    catch (Org.BouncyCastle.Security.EncryptionException ex)
                    {
                        // Only BouncyCastle's EncryptionException is caught here; it is logged and
                        // counts as a mismatch.
                        Log.Protection.Error(nameof(PasswordMatches), ex);

                        result = false;
                    }

                    break;
                case Method.Passcode:
                    // Exact ordinal, case-sensitive string comparison; when no passcode is stored,
                    // comparing with null gives false.
                    result = s.Value.Equals(_settings.Passcode);

                    break;
                case Method.Fingerprint:
                    // Value must parse with Convert.ToBoolean, so "True" or "false" in any casing
                    // works and other text throws FormatException. A true value still fails while
                    // fingerprint protection is disabled in settings.
                    result = Convert.ToBoolean(s.Value) && _settings.IsFingerprintProtectionEnabled;

                    break;
                default:
                    // PasswordMatchesOrRejected turns this into a logged rejection.
                    throw new ArgumentException();
            }

            return result;
        }

        /// <summary>
        /// Password check that rejects input the check cannot read instead of throwing into the state stream.
        /// </summary>
        private bool PasswordMatchesOrRejected(ReleaseRequest s)
        {
            // Runs on the task pool after ObserveOn. An exception escaping here would reach
            // _output as OnError and end the subject, so format and argument errors become a plain
            // false, which Result(bool) counts as a failed attempt.
            try
            {
                return PasswordMatches(s);
            }
            catch (FormatException ex)
            {
                Log.Protection.Error(nameof(PasswordMatches), ex);
                return false;
            }
            catch (ArgumentException ex)
            {
                Log.Protection.Error(nameof(PasswordMatches), ex);
                return false;
            }
        }

        /// <summary>
        /// Calculates new protection timestamp.
        /// </summary>
        /// <param name="s">Protection delay.</param>
        /// <param name="now">Current timestamp.</param>
        private void UpdateTimestamp(Delay s, DateTime now)
        {
            // The Delay value is read as milliseconds. Going to the background at 10:00:00 with
            // FiveMinutes (300000) gives a ProtectionTime of 10:05:00, while Immediately (0) gives
            // the current time.
            var protectionDate = now.Add(TimeSpan.FromMilliseconds((int)s));

            Log.Protection.Info($"Writing ProtectionTime '{protectionDate}' to settings file");

            _settings.ProtectionTime = protectionDate;
        }

        /// <summary>
        /// Indicator function for expired protection timeout.
        /// </summary>
        /// <param name="s">Timestamp.</param>
        /// <returns>Result indicating if protection is timed out or not.</returns>
        private bool IsProtectionTimeExpired(DateTime s)
        {
            var isProtectionEnabled = IsProtectionEnabled();

            // With no protection method enabled this is always false, so resume never protects and
            // foreground always releases. Otherwise, continuing the 10:05:00 example, a resume at
            // 10:03:00 changes nothing and foreground releases. A resume at 10:06:00 protects and
            // foreground does not release.
            return isProtectionEnabled ? s > _settings.ProtectionTime : false;
        }

        /// <summary>
        /// Checks if any protection is enabled.
        /// </summary>
        /// <returns>Indicator.</returns>
        private bool IsProtectionEnabled()
        {
            var result = _settings.IsPassphraseProtectionEnabled || _settings.IsPasscodeProtectionEnabled || _settings.IsFingerprintProtectionEnabled;

            return result;
        }

        /// <summary>
        /// Single response helper.
        /// </summary>
        /// <param name="s">Result.</param>
        /// <returns>Released context.</returns>
        private ProtectionStateContext ReleaseResult(ReleaseRequest s)
        {
            // The request itself is ignored; this overload only serves as the Select selector for
            // the Method.None pipeline.
            return Result(ProtectionState.Released, false);
        }
        
        /// <summary>
        /// Stores the last used protection method.
        /// </summary>
        /// <param name="s">Result.</param>
        private void SetLastProtectionMethod(ReleaseRequest s)
        {
            // Recorded before the check runs, so it is stored even when the attempt fails or is
            // rejected.
            _settings.LastProtectionMethod = s.ProtectionMethod;
        }

        /// <summary>
        /// Indicates protected context.
        /// </summary>
        /// <param name="s">Result.</param>
        private void Protect(ReleaseRequest s)
        {
            // Pushed straight into _output on the caller's thread, so observers see Protected with
            // updateModelCount true while the check runs. If the check then fails, State's
            // DistinctUntilChanged hides the repeated Protected, but Context and StateContext show
            // both emissions.
            _output.OnNext(Result(ProtectionState.Protected, true));
        }


        /// <summary>
        /// Single response helper.
        /// </summary>
        /// <param name="s">Password state.</param>
        /// <returns>Protection state and settings.</returns>
        private ProtectionStateContext Result(bool s)
        {
            // A match zeroes FailedAttempts and releases, while a mismatch or rejected input adds
            // one and stays Protected. For example, three wrong passcodes in a row leave
            // FailedAttempts at 3, and a correct fourth sets it back to 0.
            if (s)
            {
                _settings.FailedAttempts = 0;

                return Result(ProtectionState.Released, false);
            }
            else
            {
                _settings.FailedAttempts++;

                return Result(ProtectionState.Protected, false);
            }
        }

        /// <summary>
        /// Single response helper.
        /// </summary>
        /// <param name="s">Timestamp.</param>
        /// <returns>Protection state and settings.</returns>
        private ProtectionStateContext ProtectResult(DateTime s)
        {
            return Result(ProtectionState.Protected, false);
        }

        /// <summary>
        /// Indicator function for a protection timeout that is not expired.
        /// </summary>
        /// <param name="s">Timestamp.</param>
        /// <returns>Result indicating if protection is still within its timeout.</returns>
        private bool IsProtectionTimeValid(DateTime s)
        {
            // Exact complement of IsProtectionTimeExpired, so for any one timestamp only one of
            // the resume and foreground pipelines can act.
            return !IsProtectionTimeExpired(s);
        }

        /// <summary>
        /// Single response helper.
        /// </summary>
        /// <param name="s">Timestamp.</param>
        /// <returns>Protection state and settings.</returns>
        private ProtectionStateContext ReleaseResult(DateTime s)
        {
            return Result(ProtectionState.Released, false);
        }

        /// <summary>
        /// Helper to get protection delay from settings.
        /// </summary>
        /// <param name="s">Protection state context.</param>
        /// <returns>Protection delay.</returns>
        private Delay GetProtectionDelay(ProtectionStateContext s)
        {
            // The context is ignored; the delay is always read from settings at the moment the app
            // goes to the background.
            return _settings.ProtectionDelay;
        }

        /// <summary>
        /// Updates timestamp based on protection delay.
        /// </summary>
        /// <param name="s">Protection delay.</param>
        private void UpdateTimestamp(Delay s)
        {
            // Used by the background pipeline; UpdateProtectionTimestamp and
            // UpdateReleaseTimestamp do the same for the terminate and exit-background pipelines.
            UpdateTimestamp(s, DateTime.Now);
        }

        /// <summary>
        /// Updates timestamp based on protection delay.
        /// </summary>
        /// <param name="s">Protection delay.</param>
        private void UpdateProtectionTimestamp(Delay s)
        {
            UpdateTimestamp(s, DateTime.Now);
        }

        /// <summary>
        /// Single response helper.
        /// </summary>
        /// <param name="s">Protection delay.</param>
        /// <returns>Protection state and settings.</returns>
        private ProtectionStateContext ProtectResult(Delay s)
        {
            return Result(ProtectionState.Protected, false);
        }

        /// <summary>
        /// Helper to get protection delay from settings.
        /// </summary>
        /// <param name="s">Lifecycle event.</param>
        /// <returns>Protection delay.</returns>
        private Delay GetProtectionDelay(LifecycleService.Event s)
        {
            return _settings.ProtectionDelay;
        }

        /// <summary>
        /// Updates timestamp based on protection delay.
        /// </summary>
        /// <param name="s">Protection delay.</param>
        private void UpdateReleaseTimestamp(Delay s)
        {
            UpdateTimestamp(s, DateTime.Now);
        }

        /// <summary>
        /// Single response helper.
        /// </summary>
        /// <param name="s">Protection delay.</param>
        /// <returns>Protection state and settings.</returns>
        private ProtectionStateContext ReleaseResult(Delay s)
        {
            // Exiting the background always ends Released, whatever the settings or the stored
            // timestamp.
            return Result(ProtectionState.Released, false);
        }

        /// <summary>
        /// Resets protection observable.
        /// </summary>
        /// <param name="s">Observer.</param>
        /// <returns>Disposable.</returns>
        private IDisposable Reset(IObserver<Unit> s)
        {
            // Delegates to the settings' own Reset, then completes at once without emitting.
            // Disposable.Empty is returned because there is nothing to cancel.
            _settings.Reset();
            s.OnCompleted();

            return Disposable.Empty;
        }

        /// <summary>
        /// Protection delay.
        /// </summary>
        public enum Delay
        {
            /// <summary>
            /// Immediately enable protection on app enter background.
            /// </summary>
            Immediately = 0,

            /// <summary>
            /// Wait two seconds, after app enter background, then active protection.
            /// </summary>
            TwoSeconds = 2000,

            /// <summary>
            /// Wait one minute, after app enter background, then active protection.
            /// </summary>
            OneMinute = 60000,

            /// <summary>
            /// Wait five minutes, after app enter background, then active protection.
            /// </summary>
            FiveMinutes = 300000,

            /// <summary>
            /// Wait fifteen minutes, after app enter background, then active protection.
            /// </summary>
            FifteenMinutes = 900000,
        }

        /// <summary>
        /// Protection methods
        /// </summary>
        [Flags]
        public enum Method
        {
            /// <summary>
            /// No protection method.
            /// </summary>
            None = 1,

            /// <summary>
            /// Bitwise representation of numeric passcode.
            /// </summary>
            Passcode = 2,

            /// <summary>
            /// Bitwise representation of passphrase password.
            /// </summary>
            Passphrase = 4,

            /// <summary>
            /// Bitwise representation to check fingerprint value.
            /// </summary>
            Fingerprint = 8,
        }

        /// <summary>
        /// Default passphrase kdf iterations.
        /// </summary>
        public const int DEFAULT_PASSPHRASE_KDF_ITERATIONS = 5000;
    }
}
