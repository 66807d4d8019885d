/*
 * Shape of the JSON the native authenticate call returns on success; the handler deserializes it
 * and forwards it unchanged.
 */
using Newtonsoft.Json;

namespace Rentevia.UI.WPF.U2F
{
    class SignResponse
    {
        [JsonProperty("signatureData")]
        public string SignatureData { get; private set; }

        [JsonProperty("clientData")]
        public string ClientData { get; private set; }

        [JsonProperty("keyHandle")]
        public string KeyHandle { get; private set; }
    }
}
