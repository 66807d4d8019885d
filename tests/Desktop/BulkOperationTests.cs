using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Fenvivia.Common;
using Rentevia.Desktop.BulkOperation;
using Rentevia.UI.WPF.BCApp;
using Xunit;

namespace Rentevia.Tests.Desktop
{
    /// <summary>
    /// The bulk encryption's rules before its file IO (the crypting itself opens files through
    /// AlphaFS, which does not run under Mono).
    /// </summary>
    [Collection(KeyServer.ProgramServices.Name)]
    public class BulkOperationTests
    {
        [Fact]
        public void AFolderIsCryptedIntoANewSuffixedFolderAndAFileInPlace()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
            if (!ServicesHolder.Initialized)
                ServicesHolder.Initialize(KeyServer.ProgramServices.Desktop);
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "crypt-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var file = Path.Combine(folder, "a.txt");
                File.WriteAllText(file, "a");
                Func<bool, string, string> destination = (encrypt, path) => (string) typeof(CryptItemsBulkOperation)
                    .GetMethod("GetDestinationPath", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null)
                    .Invoke(new CryptItemsBulkOperation(new List<string> { path }, encrypt), new object[] { path });

                Assert.Equal(folder + "_encrypted", destination(true, folder));
                Directory.CreateDirectory(folder + "_decrypted");
                Assert.Equal(folder + "_decrypted (2)", destination(false, folder));
                Assert.Equal(file, destination(true, file));
            }
            finally
            {
                Directory.Delete(folder, true);
                Directory.Delete(folder + "_decrypted");
            }
        }

        /// <summary>
        /// share_public_link's operation, as the command runs it: a file that gets no link is kept
        /// by name for the app's answer and counted, and nothing is handed on.
        /// </summary>
        [Fact]
        public void AFileThatGetsNoPublicLinkIsReportedByNameAndCounted()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
            if (!ServicesHolder.Initialized)
                ServicesHolder.Initialize(KeyServer.ProgramServices.Desktop);
            var operation = SharePublicLinkBulkOperation.CreateChainedOperation(new List<string> { ServicesHolder.PathConverterService.ToVirtualPath(@"NoLocation\report.txt").Absolute }, KeyServer.ProgramServices.Desktop);

            operation.StartAsync().Wait();
            operation.ProceedOrCancelAsync().Wait();

            Assert.Equal("report.txt", Assert.Single(operation.Errors).Item.Path.Virtual.FileName);
            Assert.Equal(1, operation.FailedEntriesCount);
        }
    }
}
