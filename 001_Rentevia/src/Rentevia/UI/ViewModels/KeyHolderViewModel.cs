/*
 * Loads one key holder, found by key-holder id or group-membership id, and exposes its name,
 * email, kind and loading state as bindable properties. Init shows a loading placeholder and
 * awaits LoadKeyHolderAsync. That method clears the status fields, runs the blocking lookup on a
 * background task, then sets Type, DisplayName and email according to the holder's runtime type.
 * Cancellation leaves both the success and failure flags false, and any other exception sets
 * IsLoadingFailed and a reason. IsLoading is cleared in every case.
 */
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;
using Fenvivia.Common.Helpers;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Rentevia.UI.ViewModels
{
    public class KeyHolderViewModel : SecObservableObject
    {
        public enum KeyHolderViewModelType { User, RegularGroup, AdhocGroup, Organization };

        #region IKeyHolderViewModel

        private string displayName;

        private bool isLoading;

        private bool isLoadingSuccess;

        private bool isLoadingFailed;

        private string keyHolderEmail;

        private string failedReason;

        private KeyHolderViewModelType type;

        private bool isOwner;

        private string keyHolderId;

        private string groupMembershipId;

        private IKeyHolder keyHolder;

        public KeyHolderViewModel()
        {
            KeyHolderEmail = string.Empty;
        }

        /// <summary>
        /// KeyHolderEmail stays null here until LoadKeyHolderAsync resets it to an empty string.
        /// </summary>
        public KeyHolderViewModel(string keyHolderId, string groupMembershipId)
        {
            KeyHolderId = keyHolderId;
            GroupMembershipId = groupMembershipId;
        }

        public string KeyHolderId
        {
            get => this.keyHolderId;
            protected set => this.keyHolderId = value;
        }

        public string GroupMembershipId
        {
            get => this.groupMembershipId;
            protected set => this.groupMembershipId = value;
        }

        public string DisplayName
        {
            get => this.displayName;
            set => this.Set(() => DisplayName, ref this.displayName, value);
        }

        public KeyHolderViewModelType Type
        {
            get => this.type;
            set => this.Set(() => Type, ref this.type, value);
        }

        public bool IsLoading
        {
            get => this.isLoading;
            set => this.Set(() => IsLoading, ref this.isLoading, value);
        }

        public bool IsLoadingSuccess
        {
            get => this.isLoadingSuccess;
            set => this.Set(() => IsLoadingSuccess, ref this.isLoadingSuccess, value);
        }

        public bool IsLoadingFailed
        {
            get => this.isLoadingFailed;
            set => this.Set(() => IsLoadingFailed, ref this.isLoadingFailed, value);
        }

        public string LoadingFailedReason
        {
            get => this.failedReason;
            set => this.Set(() => LoadingFailedReason, ref this.failedReason, value);
        }

        public string KeyHolderEmail
        {
            get => this.keyHolderEmail;
            set => this.Set(() => KeyHolderEmail, ref this.keyHolderEmail, value);
        }

        /// <summary>
        /// Set without a change notification, unlike the other bindable properties.
        /// </summary>
        public IKeyHolder KeyHolder
        {
            get => this.keyHolder;
            set => this.keyHolder = value;
        }

        public bool IsOwner
        {
            get => this.isOwner;
            protected set => this.Set(() => IsOwner, ref this.isOwner, value);
        }

        public async Task Init(IUserManagementService userManagementService, CancellationToken cancellationToken)
        {
            this.IsLoading = true;
            this.DisplayName = SecStrings.BUSY_Loading;
            await this.LoadKeyHolderAsync(userManagementService, cancellationToken);
        }

        /// <summary>
        /// KeyHolderId takes precedence, and the group membership id is used only when KeyHolderId
        /// is null. When both are null, KeyHolder keeps its current value. On a fresh instance that
        /// value is null, so the fallback branch throws and the load ends as failed.
        /// </summary>
        private void LoadKeyHolder(IUserManagementService userManagementService, CancellationToken cancellationToken)
        {
            if (this.KeyHolderId != null)
            {
                this.KeyHolder = userManagementService.GetKeyHolder(this.KeyHolderId, cancellationToken);
            }
            else if (GroupMembershipId != null)
            {
                this.KeyHolder = userManagementService.GetGroupMembership(this.GroupMembershipId, cancellationToken).KeyHolder;
            }
        }

        private async Task LoadKeyHolderAsync(IUserManagementService userManagementService, CancellationToken cancellationToken)
        {
            try
            {
                IsLoadingFailed = false;
                IsLoadingSuccess = false;
                KeyHolderEmail = string.Empty;
                LoadingFailedReason = string.Empty;

                // The synchronous service call runs on the thread pool. The token given to
                // StartNew only stops a task that has not started yet; the lookup itself receives
                // the same token.
                await Task.Factory.StartNew(() => { this.LoadKeyHolder(userManagementService, cancellationToken); }, cancellationToken);

                if (KeyHolder is IUser user)
                {
                    this.Type = KeyHolderViewModelType.User;
                    // Concatenation turns a null part into empty text, so a Firstname of "Ann"
                    // with a null Lastname gives "Ann ".
                    DisplayName = user.Firstname + " " + user.Lastname;
                    KeyHolderEmail = user.Email;
                    IsLoadingSuccess = true;
                }
                else if (KeyHolder is RegularGroup regularGroup)
                {
                    this.Type = KeyHolderViewModelType.RegularGroup;
                    DisplayName = regularGroup.Name;
                    IsLoadingSuccess = true;
                }
                else if (KeyHolder is IOrganization organization)
                {
                    this.Type = KeyHolderViewModelType.Organization;
                    DisplayName = organization.Name;
                    IsLoadingSuccess = true;
                }
                else
                {
                    // Any other holder type shows its Id and keeps the previous Type value.
                    DisplayName = KeyHolder.Id;
                    IsLoadingSuccess = true;
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception exception)
            {
                // Cancellation, caught above, sets neither flag. For an AggregateException only
                // the first inner exception's message is shown.
                IsLoadingFailed = true;

                if (exception is AggregateException)
                {
                    this.LoadingFailedReason = exception.InnerException.Message;
                }
                else
                {
                    this.LoadingFailedReason = exception.Message;
                }
            }
            finally
            {
                // Runs after success, failure and cancellation alike, so the loading indicator
                // always clears.
                IsLoading = false;
            }
        }

        #endregion
    }
}
