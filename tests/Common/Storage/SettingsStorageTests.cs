using System;
using System.Collections.Generic;
using System.IO;
using Fenvivia.Common;
using Fenvivia.Common.Storage.Settings;
using Xunit;
using SpecialFolder = Fenvivia.Common.IO.SpecialFolder;

namespace Rentevia.Tests.Common.Storage
{
    // The program-services tests reset the settings and their caches (DefaultRenteviaSettings.Reset).
    [Collection(KeyServer.ProgramServices.Name)]
    public class SettingsStorageTests
    {
        public class PlainSettings : ISettings
        {
            public virtual string Id => "storage-tests-plain";
            public virtual bool Encrypted => false;
            public string Value;
            public void Reset() => Value = null;
        }

        public class ProtectedSettings : PlainSettings
        {
            public override string Id => "storage-tests-protected";
            public override bool Encrypted => true;
        }

        static SettingsStorageTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
        }

        private static string StoredText(string id) =>
            File.ReadAllText(Path.Combine(Fenvivia.Common.IO.Directory.GetSpecialDirectory(SpecialFolder.RenteviaSettings), id + ".json"));

        [Fact]
        public void SettingsAreSavedAndLoadedBackPlainOrProtected()
        {
            SettingsStorage.Save(new PlainSettings { Value = "plain value" });
            SettingsStorage.Save(new ProtectedSettings { Value = "secret value" });

            Assert.Contains("plain value", StoredText("storage-tests-plain"));
            Assert.DoesNotContain("secret value", StoredText("storage-tests-protected"));
            Assert.True(SettingsStorage.TryLoad(out PlainSettings plain));
            Assert.Equal("plain value", plain.Value);
            Assert.Equal("secret value", SettingsStorage.Load<ProtectedSettings>().Value);
        }

        [Fact]
        public void UnreadableSettingsGiveWayToNewDefaults()
        {
            SettingsStorage.Save("storage-tests-broken", "not json", false);

            Assert.False(SettingsStorage.TryLoad(out BrokenSettings _));
            Assert.Null(SettingsStorage.Load<BrokenSettings>().Value);
            Assert.True(SettingsStorage.TryLoad(out BrokenSettings _));
        }

        public class BrokenSettings : PlainSettings
        {
            public override string Id => "storage-tests-broken";
        }
    }
}
