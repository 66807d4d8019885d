namespace Rentevia.Core.UserManagement.Domain
{
	using System.Collections.Generic;
	using System.Linq;

	using Rentevia.Common;
	using Rentevia.Core.Annotations;

	/// <summary>
	/// Policy key.
	/// </summary>
	public class PolicyKey
	{
		/// <summary>
		/// PolicyKey works as a string-backed enumeration: instances exist only as the static
		/// fields below, so reference equality holds for every key returned by FromString.
		/// </summary>
		private readonly string _text;

		private PolicyKey(string text)
		{
			this._text = text;
		}

		/// <summary>
		/// Encryption is required.
		/// </summary>
		public static readonly PolicyKey EncryptionRequired = new PolicyKey("domain.policy.encryption_required");

		/// <summary>
		/// Filename encryption is forbidden.
		/// </summary>
		public static readonly PolicyKey FilenameEncryptionForbidden = new PolicyKey("domain.policy.filename_encryption_forbidden");

		/// <summary>
		/// Filename encryption is required.
		/// </summary>
		public static readonly PolicyKey FilenameEncryptionRequired = new PolicyKey("domain.policy.filename_encryption_required");

		/// <summary>
		/// If true, the company is offering access to their private key.
		/// </summary>
		public static readonly PolicyKey MasterKey = new PolicyKey("domain.policy.master_key");

		/// <summary>
		/// If true, the master key is available in the current usage mode.
		/// </summary>
		public static readonly PolicyKey MasterKeyUnlockable = new PolicyKey("domain.policy.master_key_unlockable");

		/// <summary>
		/// Business use is forbidden.
		/// </summary>
		public static readonly PolicyKey BusinessUseForbidden = new PolicyKey("domain.policy.business_use_forbidden");

		/// <summary>
		/// Sets the minimum password length.
		/// </summary>
		public static readonly PolicyKey PasswordLengthMin = new PolicyKey("domain.policy.password_length_min");

		/// <summary>
		/// Remember Password is forbidden.
		/// </summary>
		public static readonly PolicyKey PasswordRememberForbidden = new PolicyKey("domain.policy.password_remember_forbidden");

		/// <summary>
		/// Permissions modification is forbidden.
		/// </summary>
		public static readonly PolicyKey PermissionsModifyForbidden = new PolicyKey("domain.policy.permissions_modify_forbidden");

		/// <summary>
		/// Creating groups is forbidden.
		/// </summary>
		public static readonly PolicyKey GroupsCreateForbidden = new PolicyKey("domain.policy.groups_create_forbidden");

		/// <summary>
		/// Leaving groups is forbidden.
		/// </summary>
		public static readonly PolicyKey GroupsLeaveForbidden = new PolicyKey("domain.policy.groups_leave_forbidden");

		/// <summary>
		/// Maximum number of root folders.
		/// </summary>
		public static readonly PolicyKey RootfoldersMax = new PolicyKey("domain.policy.rootfolders_max");

		/// <summary>
		/// Location configuration required.
		/// </summary>
		public static readonly PolicyKey LocationsRequired = new PolicyKey("domain.policy.locations_required");

		/// <summary>
		/// Location whitelist.
		/// </summary>
		public static readonly PolicyKey LocationsWhitelist = new PolicyKey("domain.policy.locations_whitelist");

		/// <summary>
		/// Secure public links can not be created.
		/// </summary>
		public static readonly PolicyKey ShareSecurePublicLinkDisabled = new PolicyKey("domain.policy.share_secure_public_link_disabled");

		/// <summary>
		/// Locations whose business name matches this pattern need a business plan.
		/// </summary>
		public static readonly PolicyKey BusinessNameBlocklist = new PolicyKey("domain.policy.business_name_blocklist");

		/// <summary>
		/// Contains all predefined values
		/// </summary>
		private static readonly List<PolicyKey> _predefinedPolicyKeys = ReflectionUtils.GetEnumerableOfEnumClassValues<PolicyKey>().ToList();

		/// <summary>
		/// Gets string representation.
		/// </summary>
		/// <returns>The string value of this policy key.</returns>
		public override string ToString()
		{
			return this._text;
		}

		/// <summary>
		/// Gets a new instance of PolicyKey for the given string.
		/// </summary>
		/// <param name="value">The string to parse.</param>
		/// <returns>A new PolicyKey instance or null, if the string does not match one of the predefined constants.</returns>
		[CanBeNull]
		public static PolicyKey FromString(string value)
		{
			// Matching is exact and case-sensitive; an unknown or null string yields null.
			var key = _predefinedPolicyKeys.FirstOrDefault(p => p._text == value);
			return key;
		}
	}
}
