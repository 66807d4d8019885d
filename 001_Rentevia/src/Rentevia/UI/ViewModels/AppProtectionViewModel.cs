/*
 * Drives the app lock screen from the protection service's context stream. Each non-null context
 * is delivered on the UI dispatcher and split into reactive properties for attempts, available
 * methods and the last method used. User input flows back the other way: a passphrase goes through
 * EnterPassphraseCommand and a pin through PinCode, each wrapped in a ReleaseRequest and pushed
 * into protectionService.Input. Every new context clears PinCode. OperationFailed is raised, with
 * the failed-attempt count as its message, only for passphrase unlocks that are over the limit,
 * and never for the first context received.
 */
using System;
using System.Reactive.Linq;
using Rentevia.Assets;
using Rentevia.Core;
using Rentevia.Core.States.Protection;
using Rentevia.Core.UserManagement;
using GalaSoft.MvvmLight.CommandWpf;
using Ookii.Dialogs.Wpf;
using Reactive.Bindings;
using Fenvivia.Common.Helpers;
using Rentevia.UI.WPF;

namespace Rentevia.UI.ViewModels
{
    public class AppProtectionViewModel : RenteviaBaseViewModelWithDialogs<AccountDialog>
    {
        #region Construction

        /// <summary>
        /// Relies on protectionService already being set, which holds because field initializers
        /// run before the constructor body.
        /// </summary>
        public AppProtectionViewModel()
        {
            // Needs to be observed on the ui thread (dispatcher) because operations are
            // happening on this conext during a security hash calculation in background thread.
            var context = protectionService.Context
                .Where(c => c != null)
                .ObserveOnDispatcher();

            // Each of these properties starts at its type's default and then follows the matching
            // context field. They are writable, but the next context overwrites any local change.
            failedAttempts = context.Select(c => c.FailedAttempts).ToReactiveProperty();
            maxAttempts = context.Select(c => c.MaxAttempts).ToReactiveProperty();
            availableProtectionMethods = context.Select(c => c.AvailableProtectionMethods).ToReactiveProperty();
            tooManyWrongAttempts = context.Select(c => c.TooManyWrongAttempts).ToReactiveProperty();
            // The selection starts as the method the context reports as last used and follows it
            // on every new context.
            selectedProtectionMethod = context.Select(c => c.LastProtectionMethod).ToReactiveProperty();

            // Clears the Pin
            context.Subscribe(c => PinCode.Value = null);

            RequestResetAppCommand = new ReactiveCommand();
            // Pressing reset only asks ShowDialog for the ConfirmSignOut dialog; nothing is reset
            // here.
            RequestResetAppCommand.Subscribe(c => ShowDialog(AccountDialog.ConfirmSignOut));

            // The false argument makes the command start disabled. It becomes enabled once
            // Passphrase holds a non-null value.
            EnterPassphraseCommand = Passphrase.Select(c => c != null).ToReactiveCommand(false);
            // Reads Passphrase.Value at execution time rather than the command parameter and sends
            // it tagged as a passphrase. The pin path below does the same with PinCode values but
            // skips nulls, so the clearing done on each new context never triggers an unlock
            // attempt.
            EnterPassphraseCommand.Select(c => ReleaseRequest.InputResult(Passphrase.Value, ProtectionService.Method.Passphrase))
                .Subscribe(protectionService.Input);

            // Initiates the protection site unlocking for user entered pin
            PinCode.Where(c => c != null).Select(c => ReleaseRequest.InputResult(c, ProtectionService.Method.Passcode)).Subscribe(protectionService.Input);

            // Uses the x & (x - 1) test to tell whether more than one flag bit is set. For
            // example, 0b0110 & 0b0101 = 0b0100, which is non-zero, so there are several methods.
            // By contrast, 0b0100 & 0b0011 = 0, so there is a single method. DistinctUntilChanged
            // notifies only when the answer flips.
            multipleProtectionMethodsAvailable = context
                .Select(c => (c.AvailableProtectionMethods & (c.AvailableProtectionMethods - 1)) != 0)
                .DistinctUntilChanged()
                .ToReadOnlyReactiveProperty();

            // CombineLatest needs both sides to have emitted, and Buffer(2, 1) first emits on the
            // second context. So this stays at its default false until a second context arrives,
            // then reads true.
            isRunningTask = context
                .Select(c => c != null)
                .CombineLatest(context.Buffer(2, 1).Select(c => c != null), (a, b) => a && b)
                .ToReadOnlyReactiveProperty();


            // Recomputed whenever either input changes, for example max 5 and failed 2 give 3
            // attempts left.
            leftAttempts = failedAttempts.CombineLatest(maxAttempts, (fa, ma) => ma - fa).ToReadOnlyReactiveProperty();

            // filtering whether the entered side is wrong and such is not the first response
            context.Skip(1)
                .Where(c => tooManyWrongAttempts.Value)
                .Where(c => c.TooManyWrongAttempts)
                .Where(c => c.LastProtectionMethod == ProtectionService.Method.Passphrase) // keep pin unlocking silent, only show error if credentials are wrong
                .Select(c => c.FailedAttempts.ToString())
                .Where(error => !string.IsNullOrEmpty(error))
                .Subscribe(error => OnOperationFailed(new ErrorEventArgs(Assets.Strings.SecStrings.LAB_AccessDenied, error)));
        }

        #endregion

        #region Properties


        public ReadOnlyReactiveProperty<bool> MultipleProtectionMethodsAvailable { get { return multipleProtectionMethodsAvailable; } }

        public ReactiveProperty<string> Passphrase { get { return passphrase; } }

        public ReactiveProperty<string> PinCode { get { return pinCode; } }

        private ReactiveCommand requestResetAppCommand;

        public ReactiveCommand RequestResetAppCommand { get { return requestResetAppCommand; } private set { requestResetAppCommand = value; } }

        private ReactiveCommand enterPassphraseCommand;

        public ReactiveCommand EnterPassphraseCommand { get { return enterPassphraseCommand; } private set { enterPassphraseCommand = value; } }

        public ReadOnlyReactiveProperty<bool> IsRunningTask { get { return isRunningTask; } }

        public ReadOnlyReactiveProperty<int> LeftAttempts { get { return leftAttempts; } }

        public ReactiveProperty<int> FailedAttempts { get { return failedAttempts; } }

        public ReactiveProperty<int> MaxAttempts { get { return maxAttempts; } }

        public ReactiveProperty<bool> TooManyWrongAttempts { get { return tooManyWrongAttempts; } }

        public ReactiveProperty<ProtectionService.Method> SelectedProtectionMethod { get { return selectedProtectionMethod; } }

        public ReactiveProperty<ProtectionService.Method> AvailableProtectionMethods { get { return availableProtectionMethods; } }

        #endregion

        #region Fields

        /// <summary>
        /// Taken from the global services holder when the instance is created. The constructor
        /// subscribes to its Context and feeds its Input, so it must be non-null by then.
        /// </summary>
        private readonly ProtectionService protectionService = BCApp.ServicesHolder.ProtectionService;

        /// <summary>
        /// Null until the user types. A null Passphrase keeps EnterPassphraseCommand disabled, and
        /// a null PinCode is never sent.
        /// </summary>
        private readonly ReactiveProperty<string> passphrase = new ReactiveProperty<string>();

        private readonly ReactiveProperty<string> pinCode = new ReactiveProperty<string>();

        private readonly ReadOnlyReactiveProperty<bool> multipleProtectionMethodsAvailable;

        private readonly ReadOnlyReactiveProperty<bool> isRunningTask;

        private readonly ReadOnlyReactiveProperty<int> leftAttempts;

        private readonly ReactiveProperty<int> failedAttempts;

        private readonly ReactiveProperty<int> maxAttempts;

        private readonly ReactiveProperty<bool> tooManyWrongAttempts;

        private readonly ReactiveProperty<ProtectionService.Method> selectedProtectionMethod;

        private readonly ReactiveProperty<ProtectionService.Method> availableProtectionMethods;
        #endregion
    }
}
