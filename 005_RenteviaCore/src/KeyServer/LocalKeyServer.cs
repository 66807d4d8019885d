using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core.KeyServer.Json;
using Rentevia.Core.Models;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Serialization;

namespace Rentevia.Core.KeyServer
{
    /// <summary>
    /// The key server of a local account: one user, kept with its encrypted keys in a key file
    /// that the user chose, with no server. The file holds the user's record as JSON and, once
    /// added, the licence (encrypted, see <see cref="LocalKeyServerLicense"/>). Groups,
    /// organizations and invitations need a key server account and are not supported.
    /// </summary>
    public class LocalKeyServer : IKeyServer
    {
        public const string LICENSE_JSON_KEY = "license";

        /// <summary>The extension of the key files the local account page opens.</summary>
        public const string LOCAL_ACCOUNT_FILE_EXTENSION = ".bck";

        private readonly string _localKeyFilePath;
        private Dictionary<string, object> _keyFile;
        private string _lastUserJson;

        public LocalKeyServer(string localKeyFilePath)
        {
            _localKeyFilePath = localKeyFilePath;
        }

        public string LocalKeyFilePath => _localKeyFilePath;

        /// <summary>
        /// Starts a new key file; it is written when the user is created.
        /// </summary>
        public void Create()
        {
            _keyFile = new Dictionary<string, object>();
        }

        /// <summary>
        /// Reads the key file.
        /// </summary>
        /// <exception cref="InvalidKeyFileException">The file is missing or holds no user.</exception>
        public void Load()
        {
            try
            {
                _keyFile = JsonParser.Instance.ReadDictionary(System.IO.File.ReadAllText(_localKeyFilePath));
            }
            catch (Exception exception)
            {
                Log.Core.Error("Reading the key file failed", exception);
                throw new InvalidKeyFileException();
            }

            if (_keyFile.Get(KeyServerBaseItem.ID_JSON_KEY) == null)
            {
                throw new InvalidKeyFileException();
            }
        }

        /// <summary>
        /// Writes a new user, with a new id, into the key file.
        /// </summary>
        public KeyServerUser CreateUser(KeyServerUser ksUser, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ksUser.Id = Guid.NewGuid().ToString();
            _keyFile = ksUser.GetDictionaryRepresentation(true);
            Save();
            return GetUser(false, cancellationToken);
        }

        public string Email => (string)_keyFile.Get(KeyServerUser.EMAIL_JSON_KEY);

        /// <summary>
        /// The licence kept in the key file, or null when none was added (the licence class, whose
        /// key this generation's AES key type can't take, is then not loaded).
        /// </summary>
        private LocalKeyServerLicense License
        {
            get
            {
                var encryptedLicense = (string)_keyFile.Get(LICENSE_JSON_KEY);
                return string.IsNullOrWhiteSpace(encryptedLicense) ? null : LocalKeyServerLicense.CreateWithEncryptedRawLicense(encryptedLicense);
            }
        }

        /// <summary>
        /// The stored user; its account type and policies come from the licence.
        /// </summary>
        public KeyServerUser GetUser(bool preferCache, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var ksUser = new KeyServerUser(_keyFile);
            var license = License;
            ksUser.AccountType = license?.AccountType ?? Account.AccountType_LocalUser;
            ksUser.Policies = license?.Policies ?? new List<KeyServerPolicy>();
            _lastUserJson = JsonParser.Instance.WriteAsString(_keyFile);
            return ksUser;
        }

        /// <summary>
        /// Reads the key file again; returns null when it did not change.
        /// </summary>
        public KeyServerUser RefreshUser(CancellationToken cancellationToken)
        {
            Load();
            return JsonParser.Instance.WriteAsString(_keyFile) == _lastUserJson ? null : GetUser(false, cancellationToken);
        }

        public void UpdateUser(string id, KeyServerObject diffUser, CancellationToken cancellationToken)
        {
            CheckOwnUser(id);
            cancellationToken.ThrowIfCancellationRequested();
            foreach (var field in diffUser)
            {
                _keyFile[field.Key] = field.Value;
            }
            Save();
        }

        public KeyServerKeyHolder GetKeyHolder(string idOrEmail, CancellationToken cancellationToken)
        {
            var ksUser = GetUser(false, cancellationToken);
            if (ksUser.Id == idOrEmail || string.Equals(ksUser.Email, idOrEmail, StringComparison.OrdinalIgnoreCase))
            {
                return ksUser;
            }
            throw new KeyHolderNotFoundException();
        }

        public KeyServerGroup GetGroup(string id, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("A local account has no groups.");
        }

        public KeyServerGroup CreateGroup(KeyServerGroup ksGroup, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("A local account has no groups.");
        }

        public void UpdateGroup(string id, KeyServerObject diffGroup, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("A local account has no groups.");
        }

        public void DeleteGroup(string id, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("A local account has no groups.");
        }

        public KeyServerMembership GetGroupMembership(string id, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("A local account has no groups.");
        }

        public void UpdateGroupMembership(string id, KeyServerObject diffGroupMembership, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("A local account has no groups.");
        }

        public void DeleteGroupMembership(string id, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("A local account has no groups.");
        }

        public KeyServerOrganization GetOrganization(string id, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("A local account has no organization.");
        }

        public void Invite(string email, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("A local account can not invite.");
        }

        /// <summary>
        /// Keeps the licence in the key file once its signature is verified.
        /// </summary>
        /// <exception cref="Exception">The licence is not valid.</exception>
        public void AddRawLicense(string rawLicense, CancellationToken cancellationToken)
        {
            var license = LocalKeyServerLicense.CreateWithRawLicense(rawLicense);
            cancellationToken.ThrowIfCancellationRequested();
            _keyFile[LICENSE_JSON_KEY] = license.EncryptedLicense;
            Save();
        }

        public string GetAuthorizationCode(CancellationToken cancellationToken)
        {
            throw new NotSupportedException("A local account has no key server session.");
        }

        private void CheckOwnUser(string id)
        {
            if (id != (string)_keyFile.Get(KeyServerBaseItem.ID_JSON_KEY))
            {
                throw new UserNotFoundException();
            }
        }

        /// <summary>
        /// Writes the key file and reads the written JSON back, so the record holds the same
        /// values as after Load.
        /// </summary>
        private void Save()
        {
            var json = JsonParser.Instance.WriteAsString(_keyFile, JsonParser.Options.Pretty);
            System.IO.File.WriteAllText(_localKeyFilePath, json);
            _keyFile = JsonParser.Instance.ReadDictionary(json);
        }
    }
}
