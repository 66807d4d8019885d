namespace Rentevia.UI.WPF.Messaging
{
    /// <summary>
    /// Client for the "Rentevia_App" pipe. The shared instance is created on first access and
    /// reused afterwards.
    /// </summary>
    public class RenteviaPipeAppClient : PipeClient
    {
        private static RenteviaPipeAppClient _instance;

        // ReSharper disable once InconsistentNaming
        public static RenteviaPipeAppClient Instance => _instance ?? (_instance = new RenteviaPipeAppClient());

        private RenteviaPipeAppClient()
            : base("Rentevia_App")
        {
        }
    }
}
