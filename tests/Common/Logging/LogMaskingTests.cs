using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Fenvivia.Common.Logging;
using Xunit;

namespace Rentevia.Tests.Common.Logging
{
    public class LogMaskingTests
    {
        private class SignInData
        {
            public string Email { get; set; }

            [Sensitive]
            public string Password { get; set; }
        }

        private class Unreadable
        {
            public string Name => "report";

            public string Broken => throw new InvalidOperationException("not readable");
        }

        private interface ITokenHolder
        {
            string AccessToken { get; set; }
        }

        private class TokenHolder : ITokenHolder
        {
            [Sensitive]
            public string AccessToken { get; set; }
        }

        private abstract class BaseAuthenticator
        {
            [Sensitive]
            public string RefreshToken { get; set; }
        }

        private class DriveAuthenticator : BaseAuthenticator
        {
            public string Name { get; set; }
        }

        [Fact]
        public void SensitiveValuesDoNotReachTheLog()
        {
            var written = new StringWriter();
            var listener = new TextWriterTraceListener(written);
            Trace.Listeners.Add(listener);
            Log.Enabled = true;
            try
            {
                Log.Network.InfoWithData("sign-in", new SignInData { Email = "alice@example.com", Password = "correct horse battery" });
                // Sensitive members declared on an interface or a base class.
                Log.Network.InfoWithData("tokens", new TokenHolder { AccessToken = "access-secret-1" });
                Log.Network.InfoWithData("tokens", new DriveAuthenticator { Name = "drive-name", RefreshToken = "refresh-secret-2" });
                listener.Flush();
            }
            finally
            {
                Log.Enabled = false;
                Trace.Listeners.Remove(listener);
            }

            Assert.Contains("alice@example.com", written.ToString());
            Assert.DoesNotContain("correct horse battery", written.ToString());
            Assert.Contains("drive-name", written.ToString());
            Assert.DoesNotContain("access-secret-1", written.ToString());
            Assert.DoesNotContain("refresh-secret-2", written.ToString());
            Assert.DoesNotContain("correct horse battery", "correct horse battery".ToObfuscatedString());

            var parameters = Log.Obfuscate(new Dictionary<string, string> { { "code", "4/0AX4XfWh-one-time-code" }, { "state", "settings" } }, new[] { "code" });
            Assert.Equal("settings", parameters["state"]);
            Assert.DoesNotContain("one-time-code", parameters["code"]);
        }

        [Fact]
        public void AResultThatFailsToSerializeStillReachesTheCaller()
        {
            Log.Enabled = true;
            try
            {
                var result = Log.Network.Execute(() => "Reports", () => "Create", null, () => new Unreadable());
                Assert.Equal("report", result.Name);
            }
            finally
            {
                Log.Enabled = false;
            }
        }
    }
}
