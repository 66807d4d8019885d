using Xunit;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Tests.Common
{
    public class PathTests
    {
        [Fact]
        public void ParentsAndRelativePathsGoBySeparatorAndIgnoreCase()
        {
            Assert.Equal(@"b\c.txt", Path.GetRelativePath(@"C:\a", @"C:\a\b\c.txt"));
            Assert.True(Path.IsParent(@"C:\a", @"c:\A\b"));
            Assert.False(Path.IsParent(@"C:\a", @"C:\ab"));
            Assert.True(Path.IsEqual(@"C:\a\", @"c:\A"));
        }

        [Fact]
        public void DriveRootsUncSharesAndTheExtendedLengthPrefix()
        {
            Assert.Equal(@"C:\", Path.GetUniformPath("C:"));
            Assert.True(Path.IsDriveRoot(@"\\?\C:\"));
            Assert.False(Path.HasParent(@"C:\"));
            Assert.True(Path.HasParent("foo"));
            Assert.True(Path.IsSameDrive(@"\\server\share\a", @"\\SERVER\share\b"));
            Assert.False(Path.IsSameDrive(@"\\server\share\a", @"\\server\other\b"));
        }
    }
}
