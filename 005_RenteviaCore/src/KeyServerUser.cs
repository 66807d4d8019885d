/*
 * Models a key server user account as a mutable record. It is built either from explicit values
 * for a new account or from a parsed JSON dictionary, and it can be turned back into a dictionary.
 * Key material (public key, encrypted private, AES and wrapping keys, encrypted keys), Id and
 * Organization belong to the base class KeyServerGroupMemberKeyHolder. The dictionary constructor
 * lets the base read its part first, then reads each user field by key and wraps each policy entry
 * as a KeyServerPolicy. GetDictionaryRepresentation writes a different extra field depending on
 * whether the target is the local key server, and ToString serializes the non-local form.
 */
namespace Rentevia.Core
{
    using System.Diagnostics;
    using Annotations;
    using System.Collections.Generic;
    using System.Linq;
    using Fenvivia.Common;
    using Fenvivia.Common.Serialization;

    public class KeyServerUser : KeyServerGroupMemberKeyHolder
    {
        /// <summary>
        /// Wire names of the user's JSON fields; some entries are read or written through
        /// CoreConstants keys instead, so a rename must be checked in both places.
        /// </summary>
        public const string ACCOUNT_TYPE_JSON_KEY = "accountType";
        public const string COUNTRY_JSON_KEY = "country";
        public const string EMAIL_JSON_KEY = "username";
        public const string ETAG_JSON_KEY = "etag";
        public const string FIRSTNAME_JSON_KEY = "firstname";
        public const string KDF_ITERATIONS_JSON_KEY = "kdfIterations";
        public const string KEY_EXPIRED_JSON_KEY = "keyExpired";
        public const string LANGUAGE_JSON_KEY = "language";
        public const string LASTNAME_JSON_KEY = "lastname";
        public const string NEWSLETTER_JSON_KEY = "newsletter";
        public const string ORGANIZATION_KEY_JSON_KEY = "organizationKey";
        public const string PASSWORD_JSON_KEY = "password";
        public const string PASSWORD_EXPIRED_JSON_KEY = "passwordExpired";
        public const string POLICIES_JSON_KEY = "policies";
        public const string REFERRAL_CODE_JSON_KEY = "referralCode";
        public const string SALT_JSON_KEY = "salt";
        public const string VERIFIED_JSON_KEY = "verified";
        public const string CUSTOM_DATA_JSON_KEY = "customData";

        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from the debugger's variable view, so
        /// only the properties show there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string firstname;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string lastname;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string email;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string salt;

        /// <summary>
        /// Nullable because the dictionary constructor stores whatever the read returns, null
        /// included; the explicit constructor always gives it a value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? kdfIterations;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string accountType;

        /// <summary>
        /// keyExpired, passwordExpired and verified are only filled by the dictionary constructor
        /// and stay null when built from explicit values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? keyExpired;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? passwordExpired;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? verified;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string referralCode;

        /// <summary>
        /// Both constructors leave a non-null list (empty when there are no policies), but the
        /// public setter accepts null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<KeyServerPolicy> policies;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string country;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string language;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string password;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string organizationKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string customData;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? newsletter;

        /// <summary>
        /// Starts with an empty policy list so Policies is non-null for callers that fill the
        /// object through its properties.
        /// </summary>
        public KeyServerUser()
        {
            this.Policies = new List<KeyServerPolicy>();
        }

        /// <summary>
        /// Builds a user for a new account; chaining to the default constructor gives an empty
        /// Policies list. Verified, KeyExpired, PasswordExpired, AccountType, ReferralCode and
        /// OrganizationKey stay null here.
        /// </summary>
        public KeyServerUser(
            [NotNull] string email,
            [NotNull] string password,
            [NotNull] string firstname,
            [NotNull] string lastname,
            int kdfIterations,
            [NotNull] string salt,
            [NotNull] string language,
            [NotNull] string country,
            bool newsletter,
            string encryptedPrivateKey,
            string publicKey,
            string encryptedAesKey,
            string encryptedWrappingKey,
            Dictionary<string, string> encryptedKeys,
            string customData)
            : this()
        {
            this.Email = email;
            this.Password = password;
            this.Firstname = firstname;
            this.Lastname = lastname;
            this.KdfIterations = kdfIterations;
            this.Salt = salt;
            this.Language = language;
            this.Country = country;
            this.Newsletter = newsletter;
            this.CustomData = customData;
            // Key material is stored through the base-class properties, which
            // GetDictionaryRepresentation writes back out.
            this.EncryptedPrivateKey = encryptedPrivateKey;
            this.PublicKey = publicKey;
            this.EncryptedAesKey = encryptedAesKey;
            this.EncryptedWrappingKey = encryptedWrappingKey;
            this.EncryptedKeys = encryptedKeys;
        }

        /// <summary>
        /// Gives the base constructor a new, empty instance store used by this parse alone.
        /// </summary>
        public KeyServerUser([NotNull] Dictionary<string, object> dictionary)
            : this(dictionary, new Dictionary<int?, KeyServer.Json.KeyServerBaseItem>())
        {
        }

        /// <summary>
        /// The base constructor runs first and reads the shared key-holder fields. Each user field
        /// below is then read with a direct cast, so a value boxed as another runtime type throws
        /// InvalidCastException.
        /// </summary>
        public KeyServerUser([NotNull] Dictionary<string, object> dictionary, Dictionary<int?, KeyServer.Json.KeyServerBaseItem> instanceStore)
            : base(dictionary, instanceStore)
        {
            this.Firstname = (string)dictionary.Get(CoreConstants.FIRST_NAME_JSON_KEY);
            this.Lastname = (string)dictionary.Get(CoreConstants.LAST_NAME_JSON_KEY);
            this.Email = (string)dictionary.Get(CoreConstants.EMAIL_JSON_KEY);
            this.OrganizationKey = (string)dictionary.Get(ORGANIZATION_KEY_JSON_KEY);
            this.Salt = (string)dictionary.Get(SALT_JSON_KEY);
            // Unboxing to int? accepts only a boxed int or null; a boxed long, for example,
            // throws.
            this.KdfIterations = (int?)dictionary.Get(KDF_ITERATIONS_JSON_KEY);
            this.KeyExpired = (bool?)dictionary.Get(KEY_EXPIRED_JSON_KEY);
            this.PasswordExpired = (bool?)dictionary.Get(PASSWORD_EXPIRED_JSON_KEY);
            this.AccountType = (string)dictionary.Get(ACCOUNT_TYPE_JSON_KEY);
            this.Country = (string)dictionary.Get(COUNTRY_JSON_KEY);
            this.Language = (string)dictionary.Get(LANGUAGE_JSON_KEY);
            this.ReferralCode = (string)dictionary.Get(REFERRAL_CODE_JSON_KEY);
            this.Password = (string)dictionary.Get(PASSWORD_JSON_KEY);
            this.Newsletter = (bool?)dictionary.Get(NEWSLETTER_JSON_KEY);
            this.Verified = (bool?)dictionary.Get(VERIFIED_JSON_KEY);
            this.CustomData = (string)dictionary.Get(CUSTOM_DATA_JSON_KEY);

            // Policies arrive as a list of objects, each expected to be a Dictionary<string,
            // object>. A missing list becomes an empty one, so Policies is never null after this
            // constructor.
            var policies = (List<object>)dictionary.Get(POLICIES_JSON_KEY);
            if (policies != null)
            {
                // ToList runs the conversion at once, so an element of the wrong type throws here
                // during construction rather than on later use.
                this.Policies = policies.Select(p => (Dictionary<string, object>)p).Select(p => new KeyServerPolicy(p)).ToList();
            }
            else
            {
                this.Policies = new List<KeyServerPolicy>();
            }
        }

        public string Firstname
        {
            get
            {
                return this.firstname;
            }

            set
            {
                this.firstname = value;
            }
        }

        public string Lastname
        {
            get
            {
                return this.lastname;
            }

            set
            {
                this.lastname = value;
            }
        }

        public string Email
        {
            get
            {
                return this.email;
            }

            set
            {
                this.email = value;
            }
        }

        public string Salt
        {
            get
            {
                return this.salt;
            }

            set
            {
                this.salt = value;
            }
        }

        public int? KdfIterations
        {
            get
            {
                return this.kdfIterations;
            }

            set
            {
                this.kdfIterations = value;
            }
        }

        public string AccountType
        {
            get
            {
                return this.accountType;
            }

            set
            {
                this.accountType = value;
            }
        }

        public bool? KeyExpired
        {
            get
            {
                return this.keyExpired;
            }

            set
            {
                this.keyExpired = value;
            }
        }

        public bool? PasswordExpired
        {
            get
            {
                return this.passwordExpired;
            }

            set
            {
                this.passwordExpired = value;
            }
        }

        public bool? Verified
        {
            get
            {
                return this.verified;
            }

            set
            {
                this.verified = value;
            }
        }

        public string ReferralCode
        {
            get
            {
                return this.referralCode;
            }

            set
            {
                this.referralCode = value;
            }
        }

        public List<KeyServerPolicy> Policies
        {
            get
            {
                return this.policies;
            }

            set
            {
                this.policies = value;
            }
        }

        public string Country
        {
            get
            {
                return this.country;
            }

            set
            {
                this.country = value;
            }
        }

        public string Language
        {
            get
            {
                return this.language;
            }

            set
            {
                this.language = value;
            }
        }

        public string Password
        {
            get
            {
                return this.password;
            }

            set
            {
                this.password = value;
            }
        }

        public string OrganizationKey
        {
            get
            {
                return this.organizationKey;
            }

            set
            {
                this.organizationKey = value;
            }
        }

        public string CustomData
        {
            get
            {
                return this.customData;
            }

            set
            {
                this.customData = value;
            }
        }

        public bool? Newsletter
        {
            get
            {
                return this.newsletter;
            }

            set
            {
                this.newsletter = value;
            }
        }

        /// <summary>
        /// Fields written in both modes include Salt, KdfIterations, Password and CustomData.
        /// Verified, KeyExpired, PasswordExpired, AccountType, ReferralCode and Policies are never
        /// written. The localKeyServer flag chooses between the organization id and Newsletter.
        /// </summary>
        public override Dictionary<string, object> GetDictionaryRepresentation(bool localKeyServer)
        {
            var dictionary = new Dictionary<string, object>
            {
                [CoreConstants.ID_JSON_KEY] = this.Id,
                [CoreConstants.FIRST_NAME_JSON_KEY] = this.Firstname,
                [CoreConstants.LAST_NAME_JSON_KEY] = this.Lastname,
                [CoreConstants.EMAIL_JSON_KEY] = this.Email,
                [CoreConstants.COUNTRY_JSON_KEY] = this.Country,
                [CoreConstants.LANGUAGE_JSON_KEY] = this.Language,
                [CoreConstants.PUBLIC_KEY_JSON_KEY] = this.PublicKey,
                [CoreConstants.ENCRYPTED_PRIVATE_KEY_JSON_KEY] = this.EncryptedPrivateKey,
                [CoreConstants.ENCRYPTED_AES_KEY_JSON_KEY] = this.EncryptedAesKey,
                [CoreConstants.ORGANIZATION_KEY_JSON_KEY] = this.OrganizationKey,
                [CoreConstants.ENCRYPTED_WRAPPING_KEY_JSON_KEY] = this.EncryptedWrappingKey,
                [CoreConstants.ENCRYPTED_KEYS_JSON_KEY] = this.EncryptedKeys,
                [SALT_JSON_KEY] = this.Salt,
                [KDF_ITERATIONS_JSON_KEY] = this.KdfIterations,
                [PASSWORD_JSON_KEY] = this.Password,
                [CUSTOM_DATA_JSON_KEY] = this.CustomData
            };

            // Example: localKeyServer true with Organization null writes neither the organization
            // id nor the newsletter entry.
            if (localKeyServer)
            {
                if (this.Organization != null)
                {
                    dictionary[KeyServerGroupMemberKeyHolder.ORGANIZATION_ID_JSON_KEY] = this.Organization.Id;
                }
            }
            else
            {
                // The remote form always adds the newsletter entry, even when Newsletter is null.
                dictionary[NEWSLETTER_JSON_KEY] = this.Newsletter;
            }

            // Null removal is left to the shared helper. The as cast yields null instead of
            // throwing if the helper returns any other type.
            var result = dictionary.RemoveNullRecursive() as Dictionary<string, object>;
            return result;
        }

        public override string ToString()
        {
            // Always uses the remote form: the newsletter entry is included and the organization
            // id is not.
            var result = JsonParser.Instance.WriteAsString(this.GetDictionaryRepresentation(false));

            return result;
        }
    }
}
