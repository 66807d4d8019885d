using System;
using System.Collections.Generic;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Xunit;
using Directory = Fenvivia.Common.IO.Directory;
using File = Fenvivia.Common.IO.File;
using IOException = Fenvivia.Common.IOException;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Tests.Common
{
    /// <summary>
    /// The common library's facades as the desktop program sets them at start.
    /// </summary>
    public class IOFacadeTests : IDisposable
    {
        private readonly string _folder;

        public IOFacadeTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
            _folder = Path.CreateTempDirectory();
        }

        public void Dispose()
        {
            System.IO.Directory.Delete(_folder, true);
        }

        [Fact]
        public void AFileWrittenThroughTheFacadesIsReadBack()
        {
            var file = Path.Combine(_folder, "note.txt");
            Assert.True(Directory.Exists(_folder));
            Assert.False(File.Exists(file));

            File.WriteAllText(file, "hello");

            Assert.True(File.Exists(file));
            Assert.False(Directory.Exists(file));
            Assert.Equal("hello", File.ReadAllText(file));
        }

        [Fact]
        public void PlatformErrorsBecomeTheProgramsOwnIOExceptions()
        {
            var file = Path.Combine(_folder, "taken");
            File.WriteAllText(file, string.Empty);

            var error = Assert.ThrowsAny<IOException>(() => Directory.Create(file));
            Assert.IsType<System.IO.IOException>(error.InnerException);

            var converter = new ExceptionConverterImpl();
            Assert.IsType<Fenvivia.Common.FileNotFoundException>(converter.ConvertException(new System.IO.FileNotFoundException()));
            Assert.IsType<SharingViolationException>(converter.ConvertException(new System.IO.IOException("locked", unchecked((int) 0x80070020))));
            Assert.Null(converter.ConvertException(error));
        }

        [Fact]
        public void CachedAnswersAreLoadedOnceUntilTheFileIsInvalidated()
        {
            var file = Path.Combine(_folder, "cached.txt");
            var loads = 0;
            var invalidated = new Invalidations();
            FileCache.RegisterDelegate(invalidated);
            FileCacheHelper.EnableCachingForDirectory(_folder, false);
            try
            {
                Func<FileAttributes> load = () => { loads++; return FileAttributes.Normal; };
                FileCache.GetOrLoadAttributes(file, load);
                FileCache.GetOrLoadAttributes(file, load);
                Assert.Equal(1, loads);

                FileCache.Invalidate(FileCacheItemInvalidatedReason.AttributesChanged, file, false);
                FileCache.GetOrLoadAttributes(file, load);
                Assert.Equal(2, loads);
                Assert.Contains(file, invalidated.Paths);
            }
            finally
            {
                FileCacheHelper.DisableCachingForDirectory(_folder);
                FileCache.UnregisterDelegate(invalidated);
            }
        }

        [Fact]
        public void RunSyncGivesTheResultAndTheFailureOfTheTask()
        {
            Assert.Equal(42, AsyncHelpers.RunSync(async () => { await System.Threading.Tasks.Task.Delay(1); return 42; }));
            var error = Assert.ThrowsAny<Exception>(() => AsyncHelpers.RunSync(async () => { await System.Threading.Tasks.Task.Delay(1); throw new InvalidOperationException("failed"); }));
            Assert.Equal("failed", (error.InnerException ?? error).Message);
        }

        private sealed class Invalidations : IFileCacheDelegate
        {
            public readonly List<string> Paths = new List<string>();

            public void OnItemInvalidated(FileCacheItemInvalidatedEventArgs args) => Paths.AddRange(args.PhysicalPaths);

            public void OnInvalidated()
            {
            }
        }
    }
}
