using Rentevia.UI.WPF.BCApp.Pages.Authentication.Dialogs;
using Xunit;

namespace Rentevia.Tests.UI
{
    public class LocalAccountDialogTests
    {
        [Fact]
        public void ANewKeyFilePasswordIsConfirmedOnlyWhenRepeatedExactly()
        {
            using (var create = new CreatePasswordDialogViewModel("/tmp/account.key"))
            {
                Assert.False(create.CanConfirmCreatedPassword.Value);
                create.Password.Value = "correct horse";
                create.PasswordConfirmation.Value = "correct hors";
                Assert.False(create.CanConfirmCreatedPassword.Value);
                create.PasswordConfirmation.Value = "correct horse";
                Assert.True(create.CanConfirmCreatedPassword.Value);
                create.Password.Value = create.PasswordConfirmation.Value = "";
                Assert.False(create.CanConfirmCreatedPassword.Value);
            }

            using (var enter = new EnterPasswordDialogViewModel("/tmp/account.key"))
            {
                enter.Password.Value = "  ";
                Assert.False(enter.CanConfirmPassword.Value);
                enter.Password.Value = "secret";
                Assert.True(enter.CanConfirmPassword.Value);
            }
        }
    }
}
