using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Fenvivia.Common;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.EventBus.Events;
using Fenvivia.Common.Storage.Exceptions;
using Fenvivia.Common.Storage.Implementation.WebDAV;
using Xunit;

namespace Rentevia.Tests.Common.Storage
{
    public class WebDavStorageTests
    {
        private class Completion : IStorageAuthCompletionDelegate
        {
            public bool Succeeded;
            public Exception Error;
            public void OnAuthenticationSuccess() => Succeeded = true;
            public void OnAuthenticationRefreshed() { }
            public void OnAuthenticationError(Exception error) => Error = error;
            public void OnAuthenticationCancelled() { }
        }

        static WebDavStorageTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
        }

        private static readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// Signs in the way the user does in the custom-server dialog: the server, user and password
        /// typed in come back through the event bus.
        /// </summary>
        private static (IStorageAuthenticator, Completion) SignIn(string server, string password)
        {
            var authenticator = StorageFactory.CreateStorageAuthenticator(AuthenticatorType.WebDavAdvanced);
            var completion = new Completion();
            authenticator.AuthCompletionDelegate = completion;
            EventHandler<ServerUserPasswordInputCredentialsArgs> answer = (sender, args) => args.OnServerUserPasswordInputFinished(server, "alice", password);
            StorageEventBus.Instance.ServerUserPasswordInputCredentials += answer;
            try
            {
                authenticator.Init(CancellationToken.None);
            }
            finally
            {
                StorageEventBus.Instance.ServerUserPasswordInputCredentials -= answer;
            }

            return (authenticator, completion);
        }

        [Fact]
        public void FoldersAreMadeListedAndEntriesDeletedOnTheServer()
        {
            var root = Directory.CreateDirectory(Path.Combine(Folder, "server")).FullName;
            Directory.CreateDirectory(Path.Combine(root, "docs"));
            File.WriteAllText(Path.Combine(root, "docs", "notes.txt"), "hello over WebDAV");
            using (var server = new WebDavStandIn(root, "alice", "secret"))
            {
                var (authenticator, completion) = SignIn(server.BaseUrl, "secret");
                Assert.True(completion.Succeeded);
                Assert.Equal(server.BaseUrl, ((AbstractWebDAVStorageAuthenticator) authenticator).BaseUrl);

                var storage = authenticator.Operator;
                var token = CancellationToken.None;
                storage.CreateDirectory(storage.RootId, "new", token);
                Assert.True(Directory.Exists(Path.Combine(root, "new")));
                Assert.Equal(new[] { "docs", "new" }, storage.GetChildrenInfo(storage.RootId, token).Where(e => e.IsDirectory).Select(e => e.Name));

                var entry = Assert.Single(storage.GetChildrenInfo("/docs/", token));
                Assert.Equal("notes.txt", entry.Name);
                Assert.False(entry.IsDirectory);
                Assert.Equal(17, entry.FileSize);
                Assert.True(storage.FileExists(entry.Id, token));

                storage.DeleteFile(entry.Id, token);
                Assert.False(storage.FileExists(entry.Id, token));
                Assert.False(File.Exists(Path.Combine(root, "docs", "notes.txt")));
                Assert.True(storage.DirectoryExists("/docs/", token));
            }
        }

        [Fact]
        public void AWrongPasswordEndsTheSignInWithAnError()
        {
            Directory.CreateDirectory(Folder);
            using (var server = new WebDavStandIn(Folder, "alice", "secret"))
            {
                var (authenticator, completion) = SignIn(server.BaseUrl, "wrong");

                Assert.False(completion.Succeeded);
                Assert.IsType<CloudStorageAuthException>(completion.Error);
                Assert.Null(((AbstractWebDAVStorageAuthenticator) authenticator).BaseUrl);
            }
        }
    }
}
