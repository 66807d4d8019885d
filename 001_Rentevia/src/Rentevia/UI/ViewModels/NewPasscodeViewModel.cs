using Rentevia.Core;
using Rentevia.UI.WPF.BCApp;
using Reactive.Bindings;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Text;
using System.Windows;
using System.Windows.Interop;

namespace Rentevia.UI.ViewModels
{
    public class NewPasscodeViewModel
    {
        #region ViewModelProperties

        private readonly ReactiveProperty<String> _NewPasscode = new ReactiveProperty<string>();
        /// <summary>
        /// Property for entered passcode
        /// </summary>
        public ReactiveProperty<String> NewPasscode
        {
            get { return this._NewPasscode; }
        }

        private readonly ReactiveProperty<String> _ConfirmPasscode = new ReactiveProperty<string>();
        /// <summary>
        /// Property for entered confirmation of passcode
        /// </summary>
        public ReactiveProperty<String> ConfirmPasscode
        {
            get { return this._ConfirmPasscode; }
        }

        private readonly ReactiveProperty<String> _InvalidPasscodeWarningVisibility;
        /// <summary>
        /// Property for visibility of warning, if passcode is not valid
        /// </summary>
        public ReactiveProperty<String> InvalidPasscodeWarning
        {
            get { return this._InvalidPasscodeWarningVisibility; }
        }

        private readonly ReactiveCommand _SetPasscodeCommand;
        /// <summary>
        /// Command for setting the entered passcode
        /// </summary>
        public ReactiveCommand SetPasscodeCommand
        {
            get { return this._SetPasscodeCommand; }
        }
        #endregion

        #region Constructor
        public NewPasscodeViewModel()
        {

            // The command is enabled only while both entries are equal and not empty or null;
            // ToReactiveCommand(false) keeps it disabled until the
            // first combined value arrives.
            this._SetPasscodeCommand = NewPasscode.CombineLatest(ConfirmPasscode, (newPasswordValue, confirmationValue) => { return !String.IsNullOrEmpty(newPasswordValue) && newPasswordValue == confirmationValue; }).
                ToReactiveCommand(false);

            this.SetPasscodeCommand.Subscribe(arg =>
            {
                SetNewPasscode();
            });

            // CombineLatest emits nothing until both properties have produced a value, so the
            // warning stays at the String.Empty initial value until then.
            this._InvalidPasscodeWarningVisibility = NewPasscode.CombineLatest(ConfirmPasscode, (passwordValue, confirmationValue) =>
            {
                if (passwordValue == confirmationValue)
                {
                    return String.Empty;
                }
                return LanguageResources.GetString("PasscodeOnStartup_PasscodeMismatch");
            }).ToReactiveProperty(String.Empty);
        }
        #endregion

        /// <summary>
        /// Writes straight to the shared settings instance; the passcode is stored before
        /// protection is switched on, and the last used method is recorded as Passcode.
        /// </summary>
        private void SetNewPasscode()
        {
            DefaultRenteviaSettings.Instance.ProtectionSettings.Passcode = this.NewPasscode.Value;
            DefaultRenteviaSettings.Instance.ProtectionSettings.IsPasscodeProtectionEnabled = true;
            DefaultRenteviaSettings.Instance.ProtectionSettings.LastProtectionMethod = ProtectionService.Method.Passcode;
        }
    }
}
