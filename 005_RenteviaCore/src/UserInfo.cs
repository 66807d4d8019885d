/*
 * Gives a read-only view of a user's profile, account kinds, policy flags and limits by reading
 * the wrapped IUser. Only code in the same assembly can create it. Nothing is cached: each getter
 * reads the wrapped user at the time it is called.
 */
using System;

namespace Rentevia.Core
{
    public class UserInfo
    {
        private IUser user;

        /// <summary>
        /// No null check is made here. A null user shows up as a NullReferenceException on the
        /// first property read.
        /// </summary>
        internal UserInfo(IUser user)
        {
            this.user = user;
        }

        public String Id
        {
            get
            {
                var value = this.user.Id;

                return value;
            }
        }

        public String Email
        {
            get
            {
                var value = this.user.Email;

                return value;
            }
        }

        public String Firstname
        {
            get
            {
                var value = this.user.Firstname;

                return value;
            }
        }

        public String Lastname
        {
            get
            {
                var value = this.user.Lastname;

                return value;
            }
        }

        /// <summary>
        /// This is the only property that does not pass the value through as is. The raw account
        /// type is mapped to display text by the helper.
        /// </summary>
        public String AccountTypeName
        {
            get
            {
                var value = UserManagement.AccountTypeHelper.DisplayName(this.user.AccountType);

                return value;
            }
        }

        /// <summary>
        /// The five Has...Account flags are each read separately. This class does not enforce any
        /// relation between them, so several can be true at once.
        /// </summary>
        public bool HasFreeAccount
        {
            get
            {
                var value = this.user.HasFreeAccount;

                return value;
            }
        }

        public bool HasPersonalAccount
        {
            get
            {
                var value = this.user.HasPersonalAccount;

                return value;
            }
        }

        public bool HasBusinessAccount
        {
            get
            {
                var value = this.user.HasBusinessAccount;

                return value;
            }
        }

        public bool HasAdminAccount
        {
            get
            {
                var value = this.user.HasAdminAccount;

                return value;
            }
        }

        public bool HasLocalAccount
        {
            get
            {
                var value = this.user.HasLocalAccount;

                return value;
            }
        }

        /// <summary>
        /// The Is-prefixed properties below expose user members without that prefix, so the names
        /// differ between the two types.
        /// </summary>
        public bool IsMasterKeyForced
        {
            get
            {
                var value = this.user.MasterKeyForced;

                return value;
            }
        }

        public bool IsJoinGroupsForbidden
        {
            get
            {
                var value = this.user.JoinGroupsForbidden;

                return value;
            }
        }

        public bool IsGroupCreationForbidden
        {
            get
            {
                var value = this.user.GroupCreationForbidden;

                return value;
            }
        }

        public bool IsBusinessUseForbidden
        {
            get
            {
                var value = this.user.BusinessUseForbidden;

                return value;
            }
        }

        public bool IsFilenameEncryptionForbidden
        {
            get
            {
                var value = this.user.FilenameEncryptionForbidden;

                return value;
            }
        }

        /// <summary>
        /// Filename encryption being forbidden and being required are separate flags read as
        /// stored. This class does not reconcile them if both are true.
        /// </summary>
        public bool IsFilenameEncryptionRequired
        {
            get
            {
                var value = this.user.FilenameEncryptionRequired;

                return value;
            }
        }

        public bool IsPasswordRememberForbidden
        {
            get
            {
                var value = this.user.PasswordRememberForbidden;

                return value;
            }
        }

        /// <summary>
        /// Both numeric limits are returned unchanged, with no range or sign checks at this level.
        /// </summary>
        public int MaxLocations
        {
            get
            {
                var value = this.user.MaxLocations;

                return value;
            }
        }

        public int PasswordLengthMin
        {
            get
            {
                var value = this.user.PasswordLengthMin;

                return value;
            }
        }
    }
}
