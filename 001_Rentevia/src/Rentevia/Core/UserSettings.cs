/*
 * Persists the signed-in user's id, email, passphrase key string and filename encryption flag as
 * JSON under a fixed settings id, marked as encrypted. The resets are layered: ResetSession clears
 * only the passphrase key, ResetUser also clears the identity, and Reset also turns filename
 * encryption off. Every setter goes through Set.
 */
using Rentevia.Core.UserManagement;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Core
{
	public class UserSettings : SecObservableObject, ISettings, IUserSettings
	{
		private string _userId;

		private string _userEmail;

		private bool _filenameEncryptionEnabled;

		private string _passphraseKeyString;

		[JsonProperty("user")]
		public string UserId
		{
			get
			{
				return _userId;
			}
			set
			{
				Set(() => UserId, ref _userId, value);
			}
		}

		[JsonProperty("email")]
		public string UserEmail
		{
			get
			{
				return _userEmail;
			}
			set
			{
				Set(() => UserEmail, ref _userEmail, value);
			}
		}

		[JsonProperty("passphrase")]
		public string PassphraseKeyString
		{
			get
			{
				return _passphraseKeyString;
			}
			set
			{
				Set(() => PassphraseKeyString, ref _passphraseKeyString, value);
			}
		}

		[JsonProperty("filenameEncryptionEnabled")]
		public bool FilenameEncryptionEnabled
		{
			get
			{
				return _filenameEncryptionEnabled;
			}
			set
			{
				Set(() => FilenameEncryptionEnabled, ref _filenameEncryptionEnabled, value);
			}
		}

		public void ResetSession()
		{
			PassphraseKeyString = null;
		}

		public void ResetUser()
		{
			ResetSession();
			UserEmail = null;
			UserId = null;
		}

		public void Reset()
		{
			ResetUser();
			FilenameEncryptionEnabled = false;
		}

		public string Id
		{
			get
			{
				return "Settings_User";
			}
		}

		public bool Encrypted
		{
			get
			{
				return true;
			}
		}
	}
}
