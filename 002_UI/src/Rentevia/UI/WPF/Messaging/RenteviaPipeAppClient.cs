using Rentevia.UI.WPF.BCApp;

namespace Rentevia.UI.WPF.Messaging
{
    /// <summary>
    /// Client for the app pipe that RenteviaPipeAppServer serves. The shared instance is created
    /// on first access and reused afterwards.
    /// </summary>
    public class RenteviaPipeAppClient : PipeClient
    {
        private static RenteviaPipeAppClient _instance;

        // ReSharper disable once InconsistentNaming
        public static RenteviaPipeAppClient Instance => _instance ?? (_instance = new RenteviaPipeAppClient());

        private RenteviaPipeAppClient()
            : base(HashHelper.HashString(@"E71BDB8D-A674-454F-885E-3E15BD0DF23C::App"))
        {
        }
    }
}
