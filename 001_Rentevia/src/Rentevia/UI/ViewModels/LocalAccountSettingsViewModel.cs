/*
 * Lets a local-account user enter a licence code and tracks the licence state shown on the page.
 * The command only runs while the app is online. It trims the code and adds it through the core,
 * either on a first-entry path or on an upgrade path. Either path returns to settings on success
 * or shows an invalid-licence message on failure. User and settings changes refresh the licence
 * flags and the key file path.
 */
using System;
using System.Windows;
using Rentevia.Core;
using Rentevia.Core.KeyServer;
using Rentevia.Assets.Strings;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.ViewModels
{
	public class LocalAccountSettingsViewModel : AccountSettingsViewModelBase
	{
		private bool _isLicenseValid;
		private bool _isLicensed;
		private bool _isUpgradePossible;
		private LocalKeyServerLicense _license;
		private string _keyFilePath;
		/// <summary>
		/// Starts true, so the command can run until a connection-state change reports something
		/// other than Online.
		/// </summary>
		private bool _canConnect = true;

		public LocalAccountSettingsViewModel(RenteviaCore core) : base(core)
		{
			// Every connection-state change recomputes the flag that EnterLicenseCommand checks.
			BCApp.ServicesHolder.CoreDelegate.RenteviaConnectionStateChanged.Subscribe(state => _canConnect = state == ConnectionState.Online);
			EnterLicenseCommand = CreateRelayCommand<string>(EnterLicense, a => _canConnect);
			if (CurrentUser != null)
			{
				// Runs the same handler a user change would, so the licence flags reflect a user
				// already present at construction.
				OnCurrentUserChanged(this, new UserChangedContext(false, false, false, false, false));
			}
		}

		public LocalKeyServerLicense License
		{
			get { return _license; }
			private set { Set(() => License, ref _license, value); }
		}

		public bool IsLicensed
		{
			get { return _isLicensed; }
			set { Set(() => IsLicensed, ref _isLicensed, value); }
		}

		public bool IsLicenseValid
		{
			get { return _isLicenseValid; }
			private set { Set(() => IsLicenseValid, ref _isLicenseValid, value); }
		}

		public bool IsUpgradePossible
		{
			get { return _isUpgradePossible; }
			set { Set(() => IsUpgradePossible, ref _isUpgradePossible, value); }
		}

		public string KeyFilePath
		{
			get { return _keyFilePath; }
			set { Set(() => KeyFilePath, ref _keyFilePath, value); }
		}

		private void EnterLicense(string licenseCode)
		{
			// Null passes through unchanged; otherwise surrounding whitespace never reaches
			// AddRawLicense.
			licenseCode = licenseCode.TrimIfNotNull();
			// A false flag, which every navigation here resets, takes the first-entry path; true
			// takes the upgrade path.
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
			await new AsyncDialogAction(this, token =>
			{
				// The licence is checked as it is added; an invalid one throws.
				Core.AddRawLicense(licenseCode, token);
				// This is reached only if AddRawLicense returns, so a rejected code keeps the
				// first-entry path for the next attempt.
				IsLicenseValid = true;
			})
			{
				SuccessHandler = () => { DefaultSuccessHandler(); Navigate(SettingsViewModel.Open()); },
				ExceptionHandler = exception => DefaultExceptionHandler(SecStrings.LAB_InvalidLicense, exception)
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
			// An invalidated context leaves IsLicensed and IsUpgradePossible at their previous
			// values.
			if (context.Invalidated)
			{
				return;
			}
			// A free account counts as unlicensed but upgradable, so these two flags end up
			// opposite.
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
			// Unlike ProceedInternal, this leaves IsLicenseValid unchanged.
			await new AsyncDialogAction(this, token => Core.AddRawLicense(licenseCode, token))
			{
				SuccessHandler = () =>
				{
					DefaultSuccessHandler();
					Navigate(SettingsViewModel.Open());
				},
				ExceptionHandler = exception => DefaultExceptionHandler(SecStrings.LAB_InvalidLicense, exception)
			}.Run();
		}

		public RelayCommand<string> EnterLicenseCommand { get; private set; }
	}
}
