/*
 * Holds the password dialog's state as reactive properties: the key file path and an optional
 * validation failure message from the constructor, the entered password, and whether it can be
 * confirmed. Every property is added to Disposable, so each is released together with the view
 * model.
 */
using System;
using System.Reactive.Linq;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;

namespace Rentevia.UI.WPF.BCApp.Pages.Authentication.Dialogs
{
    public class EnterPasswordDialogViewModel : AbstractDisposableViewModel
    {
        readonly ReactiveProperty<string> password;
        readonly ReactiveProperty<bool> canConfirmPassword;
        readonly ReactiveProperty<string> validationFailedMessage;
        readonly ReactiveProperty<string> keyfilePath;

        /// <summary>
        /// A null validationFailedMessage is stored as is, meaning that there is no message to
        /// show.
        /// </summary>
        public EnterPasswordDialogViewModel(string keyfilePath, string validationFailedMessage = null)
        {
            this.keyfilePath = new ReactiveProperty<string>(keyfilePath, mode: ReactivePropertyMode.Default)
                .AddTo(Disposable);

            password = new ReactiveProperty<string>()
                .AddTo(Disposable);

            this.validationFailedMessage = new ReactiveProperty<string>(validationFailedMessage, mode: ReactivePropertyMode.Default)
                .AddTo(Disposable);

            // True only when the password contains a non-whitespace character: "   " gives false
            // and " a" gives true. It starts false before anything is typed.
            canConfirmPassword = Password
                .Select(p => !String.IsNullOrWhiteSpace(p))
                .ToReactiveProperty(false, ReactivePropertyMode.Default)
                .AddTo(Disposable);
        }

        public ReactiveProperty<String> Password => password;
        public ReactiveProperty<bool> CanConfirmPassword => canConfirmPassword;
        public ReactiveProperty<String> ValidationFailedMessage => validationFailedMessage;
        public ReactiveProperty<String> KeyfilePath => keyfilePath;
	}
}
