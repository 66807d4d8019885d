using Newtonsoft.Json;

namespace Rentevia.UI.WPF.Messaging
{
    /// <summary>
    /// The messages exchanged with the shell extension: a request goes as JSON, the answer comes
    /// back as the name of a response value.
    /// </summary>
    public static class IPCMessage
    {
        public static class ShellExt
        {
            /// <summary>
            /// Asks whether the item under the sync client's folder is synchronized.
            /// </summary>
            public class SynchronizeRequest
            {
                public string PathToSyncClient { get; set; }

                public string RenteviaPathToLocationItem { get; set; }

                public override string ToString() => JsonConvert.SerializeObject(this);
            }

            public enum SynchronizeResponse
            {
                NOT_SYNCHRONIZED,
                SYNCHRONIZED,
            }
        }
    }
}
