using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Fenvivia.Common;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Serialization;
using Newtonsoft.Json.Linq;
using Rentevia.Core;
using Rentevia.Core.KeyServer;
using Rentevia.Core.KeyServer.Api;
using Rentevia.Core.Shareable;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Desktop;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.Locations;
using Rentevia.FileSystem;
using Rentevia.Stubs.KeyServer;
using Rentevia.UI.WPF.BCApp;
using Xunit;

namespace Rentevia.Tests.KeyServer
{
    /// <summary>
    /// The remote key-server client against the loopback stand-in, wrapped as KeyServerService
    /// wraps it (ApplicationServer's own values are hidden, so the URLs go in through the
    /// authenticator's constructor that takes them), with a user-management service created as
    /// ServicesHolder creates it.
    /// </summary>
    [Collection(ProgramServices.Name)]
    public class KeyServerTests : IDisposable
    {
        private const string ClientId = "desktop", ClientSecret = "desktop-secret", Passphrase = "correct horse";

        private readonly KeyServerStandIn _server;
        private readonly List<string> _tokensSaved = new List<string>();

        public KeyServerTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
            if (!ServicesHolder.Initialized)
                ServicesHolder.Initialize(ProgramServices.Desktop);

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _server = new KeyServerStandIn(port, ClientId, ClientSecret);
        }

        public void Dispose() => _server.Dispose();

        /// <summary>
        /// Two accounts with keys made by the program's encryption service, as at sign-up; made once,
        /// as the RSA keys take long to make under Mono.
        /// </summary>
        private static readonly Lazy<Dictionary<string, KeyServerUser>> Accounts = new Lazy<Dictionary<string, KeyServerUser>>(() =>
            new[] { "anna@example.invalid", "ben@example.invalid" }.ToDictionary(email => email, email =>
            {
                var service = ServicesHolder.EncryptionService;
                var salt = Fenvivia.Common.Cryptography.Random.GetBytes(24);
                var keys = service.CreateKeys(service.GetAesKey(Passphrase, salt, 10000), CancellationToken.None);
                return new KeyServerUser(email, service.GetPasswordHash(Passphrase, email), "A", "B", 10000, Convert.ToBase64String(salt), "en", "en", false,
                    keys.EncryptedPrivateKey.Value, keys.PublicKey.AsString(), keys.EncryptedAesKey.Value, keys.EncryptedWrappingKey?.Value, keys.EncryptedKeys?.ConvertForKeyServer(), null);
            }));

        private string AddAccount(string email) => _server.AddUser(JObject.FromObject(Accounts.Value[email].GetDictionaryRepresentation(false)), Passphrase);

        /// <summary>Signs in as the web sign-in does (tokens from the server), then builds the client as KeyServerService does.</summary>
        private (RenteviaAuthenticator Authenticator, IKeyServer KeyServer) SignIn(string email)
        {
            var form = new NameValueCollection { ["grant_type"] = "password", ["username"] = email, ["password"] = Passphrase, ["client_id"] = ClientId, ["client_secret"] = ClientSecret };
            var tokens = JObject.Parse(Encoding.UTF8.GetString(new WebClient().UploadValues(_server.ApiUrl + "/authentication", form)));
#pragma warning disable CS0618 // the constructor that takes the URLs
            var authenticator = new RenteviaAuthenticator((string)tokens["refresh_token"], (string)tokens["access_token"], ClientId, ClientSecret,
                _server.AppUrl + "authorize", _server.ApiUrl, null, null, null, false)
            {
                OnTokensChanged = (access, refresh) => _tokensSaved.Add(access)
            };
#pragma warning restore CS0618
            return (authenticator, new RemoteKeyServer(authenticator));
        }

        private static UserManagementService Users(IKeyServer keyServer)
        {
#pragma warning disable CS0618 // created as ServicesHolder creates it
            var users = new UserManagementService();
#pragma warning restore CS0618
            users.Initialize(keyServer, CancellationToken.None);
            return users;
        }

        [Fact]
        public void SignedInTheUserIsReadWithKeysThatOpenWithThePassphrase()
        {
            var id = AddAccount("anna@example.invalid");

            var user = Users(SignIn("anna@example.invalid").KeyServer).CurrentUser;

            Assert.Equal(id, user.Id);
            Assert.Equal("anna@example.invalid", user.Email);
            Assert.True(user.IsValidPassphrase(Passphrase, CancellationToken.None));
        }

        [Fact]
        public void AnExpiredAccessTokenIsRefreshedAndTheRequestSentAgain()
        {
            AddAccount("anna@example.invalid");
            _server.TokenLifetime = TimeSpan.FromSeconds(1);
            var keyServer = SignIn("anna@example.invalid").KeyServer;
            Thread.Sleep(1500);

            Assert.Equal("anna@example.invalid", keyServer.GetUser(false, CancellationToken.None).Email);
            Assert.Single(_tokensSaved);
            Assert.Contains(_server.Requests, r => r.EndsWith("/users/me 401"));
        }

        [Fact]
        public void AGroupIsCreatedWithTheUserAndAnotherMember()
        {
            AddAccount("anna@example.invalid");
            var benId = AddAccount("ben@example.invalid");
            var users = Users(SignIn("anna@example.invalid").KeyServer);
            users.CurrentUser.Unlock(users.CurrentUser.GetPassphraseKey(Passphrase), CancellationToken.None);

            var ben = users.GetKeyHolder("ben@example.invalid", CancellationToken.None);
            var group = users.CreateAdhocGroupForKeyHoldersIfRequired(new List<IKeyHolder> { users.CurrentUser, ben }, CancellationToken.None);

            Assert.Equal(new[] { users.CurrentUser.Id, benId }.OrderBy(i => i), group.Members.Select(m => m.KeyHolder.Id).OrderBy(i => i));
            Assert.Same(group, users.CreateAdhocGroupForKeyHoldersIfRequired(new List<IKeyHolder> { users.CurrentUser, ben }, CancellationToken.None));
        }

        [Fact]
        public void AGroupForOthersOnlyTakesInTheUserButLeavesTheCallersList()
        {
            AddAccount("anna@example.invalid");
            var benId = AddAccount("ben@example.invalid");
            var users = Users(SignIn("anna@example.invalid").KeyServer);
            users.CurrentUser.Unlock(users.CurrentUser.GetPassphraseKey(Passphrase), CancellationToken.None);

            var keyHolders = new List<IKeyHolder> { users.GetKeyHolder("ben@example.invalid", CancellationToken.None) };
            var group = users.CreateAdhocGroupForKeyHoldersIfRequired(keyHolders, CancellationToken.None);

            Assert.Equal(new[] { users.CurrentUser.Id, benId }.OrderBy(i => i), group.Members.Select(m => m.KeyHolder.Id).OrderBy(i => i));
            Assert.Equal(new[] { benId }, keyHolders.Select(k => k.Id));
            Assert.Same(group, users.CreateAdhocGroupForKeyHoldersIfRequired(keyHolders, CancellationToken.None));
        }

        [Fact]
        public void AGroupsMemberIsRemovedAndTheGroupDeleted()
        {
            AddAccount("anna@example.invalid");
            var benId = AddAccount("ben@example.invalid");
            var users = Users(SignIn("anna@example.invalid").KeyServer);
            users.CurrentUser.Unlock(users.CurrentUser.GetPassphraseKey(Passphrase), CancellationToken.None);
            var group = users.CreateRegularGroup("team", CancellationToken.None);
            users.AddMemberEmails(new List<string> { "ben@example.invalid" }, group, CancellationToken.None);

            users.RemoveMembers(new List<GroupMembership> { group.Members.Single(m => m.KeyHolderId == benId) }, group, CancellationToken.None);
            Assert.Equal(new[] { users.CurrentUser.Id }, group.Members.Select(m => m.KeyHolderId));

            users.DeleteGroup(group, CancellationToken.None);
            Assert.Empty(users.CurrentUser.GroupMemberships);
            Assert.Empty(users.KeyServer.GetUser(false, CancellationToken.None).GroupMemberShips);
        }

        [Fact]
        public void AMemberLeavesAGroupThatAnotherUserOwns()
        {
            AddAccount("anna@example.invalid");
            AddAccount("ben@example.invalid");
            var anna = Users(SignIn("anna@example.invalid").KeyServer);
            SecEtagCache.Current.Invalidate(); // the program keeps replies for one user: anna's would answer ben's sign-in
            var ben = Users(SignIn("ben@example.invalid").KeyServer);
            ben.CurrentUser.Unlock(ben.CurrentUser.GetPassphraseKey(Passphrase), CancellationToken.None);
            ben.AddMemberEmails(new List<string> { "anna@example.invalid" }, ben.CreateRegularGroup("bens", CancellationToken.None), CancellationToken.None);
            Assert.True(anna.RefreshUser(CancellationToken.None));
            var group = anna.CurrentUser.GroupMemberships.Single().Group;

            Assert.ThrowsAny<KeyServerException>(() => anna.DeleteGroup(group, CancellationToken.None));
            anna.LeaveGroup(group, CancellationToken.None);

            Assert.Empty(anna.CurrentUser.GroupMemberships);
            Assert.Equal(new[] { ben.CurrentUser.Id }, ben.KeyServer.GetGroup(group.Id, CancellationToken.None).Members.Select(m => m.KeyHolder.Id));
        }

        [Fact]
        public void AnUnknownUsersNotFoundBecomesTheClientsException()
        {
            AddAccount("anna@example.invalid");
            var users = Users(SignIn("anna@example.invalid").KeyServer);

            Assert.Throws<KeyHolderNotFoundException>(() => users.GetKeyHolder("nobody@example.invalid", CancellationToken.None));
            Assert.Contains(_server.Requests, r => r.EndsWith("/keyholders/nobody@example.invalid 404"));
        }

        [Fact]
        public void AfterUnlinkTheTokensNoLongerWork()
        {
            AddAccount("anna@example.invalid");
            var keyServer = SignIn("anna@example.invalid").KeyServer;

            new KeyServerService().InvalidateKeyServer(keyServer, CancellationToken.None);

            Assert.ThrowsAny<KeyServerException>(() => keyServer.GetUser(false, CancellationToken.None));
        }

        /// <summary>An account's record as JSON gives it, the server's reply or the local key file.</summary>
        private static Dictionary<string, object> Record(string email, bool localKeyServer) =>
            JsonParser.Instance.ReadDictionary(JsonParser.Instance.WriteAsString(Accounts.Value[email].GetDictionaryRepresentation(localKeyServer)));

        [Fact]
        public void AUsersVerifiedFlagAndCustomDataAreReadFromItsRecord()
        {
            var record = Record("anna@example.invalid", true);
            record["verified"] = true;
            record["customData"] = "team-a";

            var user = new KeyServerUser(record);

            Assert.True(user.Verified);
            Assert.Equal("team-a", user.CustomData);
            Assert.Equal("team-a", user.GetDictionaryRepresentation(true)["customData"]);
        }

        [Fact]
        public void ARefreshedUserWhoseKeyHasExpiredIsMergedIntoTheSignedInUser()
        {
            var record = Record("anna@example.invalid", false);
            record["href"] = "https://keyserver.invalid/api/v1/users/anna";
            var user = new User(new KeyServerUser(record), ServicesHolder.EncryptionService);
            record["keyExpired"] = true;

            user.Merge(new User(new KeyServerUser(record), ServicesHolder.EncryptionService), CancellationToken.None);

            Assert.True(user.KeyExpired);
            Assert.Null(user.EncryptedKeys);
        }
    }

    /// <summary>
    /// Tests that start the program's services themselves and use its process-wide caches (the ETag
    /// cache): they run alone, after the others, which start the services their own way.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ProgramServices
    {
        public const string Name = "Program services";

        /// <summary>The program hands in its app object (WPF); the tests hand in one of their own.</summary>
        public static readonly DesktopDelegate Desktop = new DesktopDelegate();

        /// <summary>The answers of the desktop program's app object to the drive: it records what it is told.</summary>
        public class DesktopDelegate : IRenteviaDesktopDelegate
        {
            public readonly List<string> Events = new List<string>();

            public void OnVolumeMounted() => Events.Add("mounted");
            public void OnVolumeUnmounted() => Events.Add("unmounted");
            public void OnMountFailed(Exception exception, int mountAttempts, Action<MountingFailureRecoveryContext> completionHandler)
            {
                Events.Add("mount failed: " + exception.GetType().Name);
                completionHandler(new MountingFailureRecoveryContext());
            }
            public void OnUnmountVolumeFailed(Exception exception, Action<MountingFailureRecoveryContext> completionHandler)
            {
                Events.Add("unmount failed: " + exception.GetType().Name);
                completionHandler(new MountingFailureRecoveryContext());
            }
            public void OnItemFailedToCreateInRoot(string virtualPath, string processName, bool isDirectory) { }
            public void OnProviderRestrictionViolation(ProviderRestrictionViolationException violationException) { }
            public void OnDelayedWriteFailed(string virtualPath) { }
            public void OnFileSystemException(Exception exception, DebugLevel level) { }
            public void OnSharePublicLink(ShareableData shareableData, string authCode) { }
            public bool IsAccountLinkingAllowed(AuthenticatorType storageType) => true;
            public void OnUserWillChange(UserChangedContext userChangedContext) { }
            public void OnUserDidChange(UserChangedContext userChangedContext) { }
            public void OnSettingsChanged() { }
            public void OnRenteviaConnectionStateChanged(ConnectionState connectionState) { }
            public void OnNoLocationDefined() { }
            public void OnSessionEnd() { }
            public void OnSessionStarted() { }
            public void OnBusinessProviderUpgradeRequired(Plan plan, IDesktopLocation location) { }
            public void OnRemountRequired(LocationChangedEventArgs eventArgs) { }
            public void OnLocationMissing(LocationMissingEventArgs eventArgs) { }
        }
    }
}
