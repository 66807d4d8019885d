using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenvivia.Common;
using Rentevia.Core;
using Rentevia.Tests.KeyServer;
using Rentevia.UI.ViewModels;
using Xunit;

namespace Rentevia.Tests.UI
{
    [Collection(ProgramServices.Name)]
    public class PasscodeTests
    {
        /// <summary>
        /// Run off xunit's synchronization context, which would post the view model's reactive values
        /// to other threads; on the UI thread they follow each entry in turn.
        /// </summary>
        [Fact]
        public void ANewPasscodeIsSetOnlyWhenItsRepeatMatches() => Task.Run(() =>
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
            var settings = DefaultRenteviaSettings.Instance.ProtectionSettings;
            var passcode = new NewPasscodeViewModel();
            passcode.NewPasscode.Value = "2468";
            passcode.ConfirmPasscode.Value = "2486";
            Assert.False(passcode.SetPasscodeCommand.CanExecute());
            Assert.NotEqual(string.Empty, passcode.InvalidPasscodeWarning.Value);

            passcode.ConfirmPasscode.Value = "2468";
            Assert.Equal(string.Empty, passcode.InvalidPasscodeWarning.Value);
            try
            {
                passcode.SetPasscodeCommand.Execute();
                Assert.Equal("2468", settings.Passcode);
                Assert.True(settings.IsPasscodeProtectionEnabled);
            }
            finally
            {
                settings.IsPasscodeProtectionEnabled = false;
            }
        }).GetAwaiter().GetResult();

        [Fact]
        public void AnEmptyPasscodeIsNotSet() => Task.Run(() =>
        {
            var passcode = new NewPasscodeViewModel();
            Assert.False(passcode.SetPasscodeCommand.CanExecute());
            passcode.NewPasscode.Value = passcode.ConfirmPasscode.Value = "";
            Assert.False(passcode.SetPasscodeCommand.CanExecute());
        }).GetAwaiter().GetResult();
    }
}
