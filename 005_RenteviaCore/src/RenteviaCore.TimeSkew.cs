using System;
using System.Net.Http;
using Rentevia.Core.KeyServer;
using Fenvivia.Common.Logging;

namespace Rentevia.Core
{
    public partial class RenteviaCore
    {
        /// <summary>
        /// The key server judges tokens on its own clock: a local clock far off makes them look
        /// expired too early or too late. Compares the time the key server answers with (its Date
        /// header) with the local clock and logs a skew of more than five minutes.
        /// </summary>
        public void VerifySystemTimeSkew()
        {
            try
            {
                using (var client = new HttpClient())
                using (var response = client.SendAsync(new HttpRequestMessage(HttpMethod.Head, ApplicationServer.Current.ApiUrl)).Result)
                {
                    var serverTime = response.Headers.Date;
                    if (serverTime.HasValue && Math.Abs((serverTime.Value.UtcDateTime - DateTime.UtcNow).TotalMinutes) > 5)
                    {
                        Log.Core.Warn("The system time differs from the key server's", serverTime.Value);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Core.Info(e);
            }
        }
    }
}
