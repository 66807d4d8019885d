/*
 * Builds the JSON error payload sent back when a U2F request fails, either from a free-text
 * message such as an exception text or by mapping a native status code to a short fixed phrase.
 */
using Newtonsoft.Json;

namespace Rentevia.UI.WPF.U2F
{
    class ErrorResponseData
    {
        /// <summary>
        /// Serialized under the key "error", so a client sees an object like {"error":"timeout"}.
        /// </summary>
        [JsonProperty("error")]
        public string Error { get; internal set; }

        public ErrorResponseData(string error)
        {
            Error = error;
        }

        /// <summary>
        /// Every failure status maps to its own phrase; Ok and any integer outside the enum fall to
        /// the default, so passing Ok still yields "unknown error".
        /// </summary>
        public ErrorResponseData(U2FNative.Status errorStatus)
        {
            switch (errorStatus)
            {
                case U2FNative.Status.AuthenticatorError:
                    Error = "authentication error";
                    break;
                case U2FNative.Status.Base64Error:
                    Error = "base64 error";
                    break;
                case U2FNative.Status.JsonError:
                    Error = "JSON error";
                    break;
                case U2FNative.Status.MemoryError:
                    Error = "memory error";
                    break;
                case U2FNative.Status.NoU2FDevice:
                    Error = "no device";
                    break;
                case U2FNative.Status.SizeError:
                    Error = "size error";
                    break;
                case U2FNative.Status.TimeoutError:
                    Error = "timeout";
                    break;
                case U2FNative.Status.TransportError:
                    Error = "transport error";
                    break;
                default:
                    Error = "unknown error";
                    break;
            }
        }
    }
}
