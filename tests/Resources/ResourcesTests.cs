using Rentevia.Assets.Strings;
using Rentevia.Resources;
using Rentevia.Resources.Exceptions;
using Xunit;

namespace Rentevia.Tests.Resources
{
    public class ResourcesTests
    {
        [Fact]
        public void CliTextsComeFromTheEmbeddedStrings()
        {
            // What the account command prints after a language change.
            Assert.Equal("Successfully changed language!", SecStrings.MSG_SuccessfullyChangedLanguage);
            // A key that differs from its property name.
            Assert.Equal("URL:", SecStrings.LAB_URL_COLLON);
        }

        [Fact]
        public void BadRequestKeepsTheKeyServersFieldErrors()
        {
            var exception = new BadRequestException("{\"errors\":[{\"key\":\"ValidationError_EmailInvalid\",\"message\":\"Email is invalid\"},{\"key\":\"password\",\"message\":\"Too short\"}]}");

            Assert.Equal(2, exception.Errors.Count);
            Assert.Equal("Email is invalid", exception.Errors["ValidationError_EmailInvalid"]);
            Assert.Equal("Too short", exception.Errors["password"]);
        }

        [Fact]
        public void ImagesLoadAsBitmapAndIcon()
        {
            Assert.True(Images.Rentevia_Logo_128.Width > 0);
            Assert.True(Images.Rentevia_Icon_32_ico.Width > 0);
        }
    }
}
