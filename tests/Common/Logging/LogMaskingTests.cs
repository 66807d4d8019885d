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
                listener.Flush();
            }
            finally
            {
                Log.Enabled = false;
                Trace.Listeners.Remove(listener);
            }

            Assert.Contains("alice@example.com", written.ToString());
            Assert.DoesNotContain("correct horse battery", written.ToString());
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
