/*
 * Adds user invitation to a dialog-capable base view model. InviteUserCommand passes EmailToInvite
 * to InviteUser. InviteUser runs the key server's Invite call through an AsyncDialogAction, which
 * shows a success title naming the address or routes failures to DefaultExceptionHandler.
 */
using Rentevia.Assets.Strings;
using GalaSoft.MvvmLight.CommandWpf;
using Fenvivia.Common.Helpers;
using System;

namespace Rentevia.UI.ViewModels
{
	public class UserInvitableBaseViewModelWithDialogs<T>
		: RenteviaBaseViewModelWithDialogs<T>
		where T : struct
	{
		public UserInvitableBaseViewModelWithDialogs()
		{
			// EmailToInvite is read when the command runs, so the currently bound value is used.
			InviteUserCommand = CreateRelayCommand(() => InviteUser(EmailToInvite));
		}

		private String _emailToInvite;
		public String EmailToInvite
		{
			get { return _emailToInvite; }
			set { Set(() => EmailToInvite, ref _emailToInvite, value); }
		}

		public RelayCommand InviteUserCommand { get; private set; }

		private async void InviteUser(string email)
		{
			// Only the trimmed address is sent, while both messages format the untrimmed text.
			await new AsyncDialogAction(this, ct => UserManagementService.KeyServer.Invite(email.TrimIfNotNull(), ct), null, null, null, null) { ExceptionHandler = (ex => DefaultExceptionHandler(String.Format(SecStrings.MSG_FailedToInviteX, email), String.Empty)), OperationSucceededTitle = String.Format(Rentevia.Assets.Strings.SecStrings.DESC_InvitationSentToX, email) }.Run();
		}
	}
}
