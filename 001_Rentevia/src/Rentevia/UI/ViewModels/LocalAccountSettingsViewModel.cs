using System;
using System.Windows;
using Rentevia.Core;
using Rentevia.Core.KeyServer;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.ViewModels
{
	/// <summary>
	/// Settings page for a local account: a license code is either verified (creating a keypair) or
	/// applied as an upgrade, depending on IsLicenseValid.
	/// </summary>
	public class LocalAccountSettingsViewModel : AccountSettingsViewModelBase
	{
		private bool _isLicenseValid;
		private bool _isLicensed;
		private bool _isUpgradePossible;
		private LocalKeyServerLicense _license;
		private string _keyFilePath;

		public LocalAccountSettingsViewModel(RenteviaCore core) : base(core)
		{
			// The command is only enabled while the application reports it can connect.
			EnterLicenseCommand = CreateRelayCommand<string>(EnterLicense, a => Application.GetInstance().CanConnect());
			if (CurrentUser != null)
			{
				// Runs the user-derived state once at construction, since no change event has
				// fired yet for an already signed-in user.
				OnCurrentUserChanged(this, new UserChangedContext(false, false, false, false, false));
			}
		}

		public LocalKeyServerLicense License
		{
			get { return _license; }
			private set { Set(ref _license, value); }
		}

		public bool IsLicensed
		{
			get { return _isLicensed; }
			set { Set(ref _isLicensed, value); }
		}

		public bool IsLicenseValid
		{
			get { return _isLicenseValid; }
			private set { Set(ref _isLicenseValid, value); }
		}

		public bool IsUpgradePossible
		{
			get { return _isUpgradePossible; }
			set { Set(ref _isUpgradePossible, value); }
		}

		public string KeyFilePath
		{
			get { return _keyFilePath; }
			set { Set(ref _keyFilePath, value); }
		}

		private void EnterLicense(string licenseCode)
		{
			licenseCode = licenseCode.TrimIfNotNull();
			// IsLicenseValid is reset on every navigation here, so the first entry per visit
			// always goes through verification; only after success does a code count as an
			// upgrade.
			if (!IsLicenseValid)
			{
				ProceedInternal(licenseCode);
			}
			else
			{
				UpgradeInternal(licenseCode);
			}
		}

		private async void ProceedInternal(string licenseCode)
		{
			await new AsyncDialogAction(null, core =>
			{
				IsLicenseValid = core.VerifyLicenseAndCreateKeypair(licenseCode);
				if (!IsLicenseValid)
				{
					// Turns a false verification result into an error so the exception handler
					// shows the invalid-license message instead of the success path.
					throw new TryAgainException();
				}
			}, ExpressConfigurationView.Open, DetailViewModel.Open<LocalAccountSettingsViewModel>())
			{
				SuccessHandler = () => Navigate(SettingsViewModel.Open()),
				ExceptionHandler = exception =>
				{
					if (exception is TryAgainException)
					{
						exception = UserException.Create(Strings.EnterLicenseInvalidLicense);
					}
					ReportExceptionCustomHandling(exception, OpenExceptionToast);
				}
			}.Run();
		}

		protected override void OnSettingsChanged(object sender)
		{
			base.OnSettingsChanged(sender);
			KeyFilePath = Settings.KeyServerSettings.LocalKeyFilePath;
		}

		protected override sealed void OnCurrentUserChanged(object sender, UserChangedContext context)
		{
			base.OnCurrentUserChanged(sender, context);
			// Returns before reading CurrentUser when the context is invalidated.
			if (context.Invalidated)
			{
				return;
			}
			// Licensed and upgrade-possible are always opposites, both derived from the
			// free-account flag.
			IsLicensed = !CurrentUser.HasFreeAccount;
			IsUpgradePossible = CurrentUser.HasFreeAccount;
		}

		public override void OnNavigatedTo(SecNavigationEventArgs args)
		{
			base.OnNavigatedTo(args);
			IsLicenseValid = false;
		}

		private async void UpgradeInternal(string licenseCode)
		{
			await new AsyncDialogAction(null, core => core.UpgradeLicense(licenseCode), ExpressConfigurationView.Open, DetailViewModel.Open<LocalAccountSettingsViewModel>())
			{
				SuccessHandler = () =>
				{
					Navigate(SettingsViewModel.Open());
				},
				ExceptionHandler = exception => ReportExceptionCustomHandling(exception, OpenExceptionToast)
			}.Run();
		}

		public RelayCommand<string> EnterLicenseCommand { get; private set; }
	}
}
