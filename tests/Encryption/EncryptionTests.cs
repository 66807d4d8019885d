using System;
using System.Collections.Generic;
using MemoryStream = System.IO.MemoryStream;
using System.Linq;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using System.Threading;
using Fenvivia.Common.IO;
using Rentevia.Core;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.UI.WPF.BCApp;
using Xunit;

namespace Rentevia.Tests.Encryption
{
    /// <summary>
    /// The program's encryption service (ServicesHolder's), with a user whose keys it made as the
    /// local account's sign-up does; headers go to memory streams in the program's stream class.
    /// </summary>
    [Collection(KeyServer.ProgramServices.Name)]
    public class EncryptionTests : IClassFixture<EncryptionTests.Account>
    {
        public class Account
        {
            public readonly IEncryptionService Service;
            public readonly User User;

            public Account()
            {
                ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
                if (!ServicesHolder.Initialized)
                    ServicesHolder.Initialize(KeyServer.ProgramServices.Desktop);
                Service = ServicesHolder.EncryptionService;
                var salt = Fenvivia.Common.Cryptography.Random.GetBytes(24);
                var keys = Service.CreateKeys(Service.GetAesKey("correct horse", salt, 10000), CancellationToken.None);
                var record = new KeyServerUser("local@example.invalid", Service.GetPasswordHash("correct horse", "local@example.invalid"), "A", "B", 10000,
                    Convert.ToBase64String(salt), "en", "en", false, keys.EncryptedPrivateKey.Value, keys.PublicKey.AsString(), keys.EncryptedAesKey.Value,
                    keys.EncryptedWrappingKey?.Value, keys.EncryptedKeys?.ConvertForKeyServer(), null) { Id = "user-1" };
                User = new User(record, Service);
            }
        }

        private readonly Account _account;

        public EncryptionTests(Account account)
        {
            _account = account;
        }

        private IHeader WriteAndRead(Action<MemoryStream> change)
        {
            var header = _account.Service.CreateHeader(_account.User);
            var memory = new MemoryStream();
            header.Write(new FileStreamImpl(memory));
            memory.SetLength(memory.Length + 100);
            change(memory);
            return _account.Service.GetHeader(Guid.NewGuid().ToString(), new FileStreamImpl(memory));
        }

        [Fact]
        public void TheUsersKeysOpenWithThePassphraseAndNotWithAnother()
        {
            Assert.False(_account.User.IsValidPassphrase("wrong horse", CancellationToken.None));
            Assert.True(_account.User.IsValidPassphrase("correct horse", CancellationToken.None));
        }

        [Fact]
        public void AHeaderIsReadBackWithTheKeyHoldersThatMayOpenIt()
        {
            _account.User.Unlock(_account.User.GetPassphraseKey("correct horse"), CancellationToken.None);
            var header = WriteAndRead(m => { });

            Assert.Equal(new[] { "user-1" }, header.EncryptedFileKeys.Select(k => k.KeyHolderId));
            Assert.Same(_account.User, _account.Service.GetSingleKeyHolder(_account.User, header.EncryptedFileKeys));
            header.Unlock(_account.User);
            Assert.NotNull(header.FileKey);
        }

        [Fact]
        public void AHeaderWhoseMacDoesNotMatchIsRefused()
        {
            _account.User.Unlock(_account.User.GetPassphraseKey("correct horse"), CancellationToken.None);
            var header = WriteAndRead(m => { var bytes = m.GetBuffer(); bytes[20] ^= 0xff; });

            Assert.Equal("Validating key integrity failed.", Assert.Throws<SecCryptoException>(() => header.Unlock(_account.User)).Message);
            Assert.Null(header.FileKey);
        }

        [Fact]
        public void AFileNameIsEncryptedAndDecrypted()
        {
            _account.User.Unlock(_account.User.GetPassphraseKey("correct horse"), CancellationToken.None);
            var header = _account.Service.CreateHeader(_account.User);

            var encrypted = _account.Service.EncodeName("Report 2026.docx", _account.User, header);

            Assert.True(_account.Service.IsEncryptedFilename(encrypted));
            Assert.DoesNotContain("Report", encrypted);
            Assert.Equal("Report 2026.docx", _account.Service.DecodeName(encrypted, _account.User));
        }

        [Fact]
        public void AKeyGivenNewBytesAfterUseTakesBothHalvesFromThem()
        {
            var key = AesKey.Create();
            Assert.Equal(key.Bytes.Take(32), key.ForEncryption);
            Assert.Equal(key.Bytes.Skip(32), key.ForHashing);

            key.Initialize(AesKey.DefaultKeySize);

            Assert.Equal(key.Bytes.Take(32), key.ForEncryption);
            Assert.Equal(key.Bytes.Skip(32), key.ForHashing);
        }
    }
}
