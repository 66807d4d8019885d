/*
 * Shows the signed-in user's first name, last name and email as bindable properties. They are
 * refreshed whenever a user change is reported that is not marked as invalidated.
 * IsUpgradePossible is a plain settable flag that always reads true in the designer.
 */
using GalaSoft.MvvmLight;
using System.Net.Http;
using System.Reactive.Linq;
using Rentevia.Core;
using GalaSoft.MvvmLight.CommandWpf;
using Rentevia.FileSystem;
using System.Windows;
using Ookii.Dialogs.Wpf;
using Rentevia.Assets;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.ViewModels
{
    public class RenteviaAccountSettingsViewModel : AccountSettingsViewModelBase
    {
        public RenteviaAccountSettingsViewModel(RenteviaCore core) : base(core)
        {
            // Fills the fields right away when a user already exists, by calling the change
            // handler with a context built from five false flags.
            if(CurrentUser != null) OnCurrentUserChanged(this, new UserChangedContext(false, false, false, false, false));
        }


        private string email;

        private string firstname;

        private bool isUpgradePossible;

        private string lastname;

        public bool IsUpgradePossible
        {
            get
            {
                // Forced to true in design mode so the designer always shows the upgrade option
                // regardless of the stored value.
                if (DesignData.IsInDesignMode)
                {
                    return true;
                }
                return isUpgradePossible;
            }
            set
            {
                Set(() => IsUpgradePossible, ref isUpgradePossible, value);
            }
        }

        public string Firstname
        {
            get { return firstname; }

            private set
            {
                Set(() => Firstname, ref firstname, value);
            }
        }

        public string Lastname
        {
            get { return lastname; }

            private set
            {
                Set(() => Lastname, ref lastname, value);
            }
        }

        public string Email
        {
            get { return email; }

            private set
            {
                Set(() => Email, ref email, value);
            }
        }

        protected sealed override void OnCurrentUserChanged(object sender, UserChangedContext context)
        {
            // An invalidated change returns before the base handler runs and leaves the previous
            // name and email in place.
            if (context.Invalidated)
            {
                return;
            }

            // The base handler runs first, then the fields are copied; CurrentUser is read here
            // without a null check.
            base.OnCurrentUserChanged(sender, context);

            // Account information
            Firstname = CurrentUser.Firstname;
            Lastname = CurrentUser.Lastname;
            Email = CurrentUser.Email;
        }
    }
}
