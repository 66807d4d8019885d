using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Rentevia.Core.UserManagement;
using Rentevia.Stubs.KeyServer;
using Rentevia.UI.WPF.BCApp;

namespace Rentevia.Tests
{
    /// <summary>
    /// Points the program in the tests' process at the key-server stand-in through the program's
    /// settings: the appSettings file that the process's .config names (tests/App.config) gets the
    /// stand-in's addresses and client before anything reads the settings, as the test assembly
    /// loads. The stand-in listens on a port picked then.
    /// </summary>
    internal static class KeyServerSetting
    {
        public const string ClientId = "desktop", ClientSecret = "desktop-secret";

        public static KeyServerStandIn Server { get; private set; }

        /// <summary>
        /// An account on the stand-in, created once (its keys take long to make under Mono) as the
        /// register page creates it; the program must have started.
        /// </summary>
        public static readonly Lazy<NewAccountDetails> Account = new Lazy<NewAccountDetails>(() =>
            ServicesHolder.Core.CreateAccount("Anna", "Berg", "anna.berg@example.invalid", Passphrase, "DE", false, null, CancellationToken.None, null));

        public const string Passphrase = "first-passphrase";

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Write()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Server = new KeyServerStandIn(port, ClientId, ClientSecret);

            var settings = new[] { ("AppUrl", Server.AppUrl), ("ApiUrl", Server.ApiUrl), ("ClientId", ClientId), ("ClientSecret", ClientSecret) };
            new XElement("appSettings", settings.Select(s => new XElement("add", new XAttribute("key", "ApplicationServer." + s.Item1), new XAttribute("value", s.Item2))))
                .Save(Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile), "key-server.config"));
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's mark of a module initializer, which .NET Framework 4.8 lacks.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
