/*
 * Backs a dialog for setting a new password for a given keyfile path, exposing reactive properties
 * for binding. Password and PasswordConfirmation are created first, and the warning and confirm
 * flags are derived from them so both update as the user types. Every property is added to the
 * base Disposable collection, which ties its subscriptions to the view model's disposal.
 */
using System;
using System.Reactive.Linq;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;

namespace Rentevia.UI.WPF.BCApp.Pages.Authentication.Dialogs
{
    public class CreatePasswordDialogViewModel  : AbstractDisposableViewModel
    {

		private readonly ReactiveProperty<string> _keyfilePath;
		private readonly ReactiveProperty<bool> _canConfirmCreatedPassword;
		private readonly ReactiveProperty<bool> _showMinPasswordLengthWarning;
		private readonly ReactiveProperty<string> _password;
		private readonly ReactiveProperty<string> _passwordConfirmation;
		private readonly string _minPasswordLengthWarningMessage;

		public CreatePasswordDialogViewModel(string keyfilePath)
		{
			// These must exist before the derived properties below, which read them through
			// Password and PasswordConfirmation.
			_password = new ReactiveProperty<string>().AddTo(Disposable);
			_passwordConfirmation = new ReactiveProperty<string>().AddTo(Disposable);

			_keyfilePath = new ReactiveProperty<string>(keyfilePath, ReactivePropertyMode.DistinctUntilChanged | ReactivePropertyMode.RaiseLatestValueOnSubscribe).AddTo(Disposable);

			// The flag turns true as soon as Password is non-empty and false when it is cleared,
			// and the throttled copy resends the latest value after a 0.5 s pause.
			_showMinPasswordLengthWarning = Password.Select(q => !string.IsNullOrEmpty(q)).Merge(Password.Select(q => !string.IsNullOrEmpty(q)).Throttle(TimeSpan.FromSeconds(0.5)))
					.ToReactiveProperty(false, ReactivePropertyMode.DistinctUntilChanged | ReactivePropertyMode.RaiseLatestValueOnSubscribe).AddTo(Disposable);
			// The flag starts false and is true only when both values match and are non-empty:
			// "abc"/"abc" gives true, while "abc"/"ab" or null/null gives false.
			_canConfirmCreatedPassword = Observable.CombineLatest(Password, PasswordConfirmation, (a, b) => a == b && !string.IsNullOrEmpty(a)).ToReactiveProperty(false, ReactivePropertyMode.DistinctUntilChanged | ReactivePropertyMode.RaiseLatestValueOnSubscribe).AddTo(Disposable);

			// The message is formatted once at construction, with the minimum length inserted into
			// the localized text.
			_minPasswordLengthWarningMessage = string.Format(SecStrings.MSG_ProvideNewPasswordWithMinLength, Defaults.MinPasswordLength);
		}

		public ReactiveProperty<string> KeyfilePath { get { return _keyfilePath; } }
		public ReactiveProperty<bool> CanConfirmCreatedPassword { get { return _canConfirmCreatedPassword; } }
		public ReactiveProperty<bool> ShowMinPasswordLengthWarning { get { return _showMinPasswordLengthWarning; } }
		public ReactiveProperty<string> Password { get { return _password; } }
		public ReactiveProperty<string> PasswordConfirmation { get { return _passwordConfirmation; } }
		public string MinPasswordLengthWarningMessage { get { return _minPasswordLengthWarningMessage; } }
	}
}
