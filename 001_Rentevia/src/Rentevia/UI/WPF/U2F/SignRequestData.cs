/*
 * Incoming sign request payload: one request id plus the challenges the handler tries in order.
 */
using Newtonsoft.Json;

namespace Rentevia.UI.WPF.U2F
{
    class SignRequestData
    {
        [JsonProperty("requestId")]
        public string RequestId { get; private set; }

        [JsonProperty("signRequests")]
        public SignChallenge[] SignRequests { get; private set; }
    }
}
