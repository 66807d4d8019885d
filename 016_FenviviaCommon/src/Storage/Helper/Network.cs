using System.Net;
using System.Net.Sockets;

namespace Fenvivia.Common.Storage.Helper
{
    public class Network
    {
        /// <summary>
        /// Tries the fixed ports in order and returns the first one that can be bound on loopback.
        /// </summary>
        public static int GetUnusedPort()
        {
            /* select this entries because we use random unused ports, these aren't
             * defined by the IANA as well-known, not assigned by the IANA offically
             * to another service, not commonly used and not Windows defined system ports */
            var portList = new int[] {51066, 42321, 36994, 20834, 42823, 36960, 17049, 62505, 62261, 57345};
            foreach (var port in portList)
                try
                {
                    // Binding and releasing at once only proves the port was free now; another
                    // process may take it before the callback listener starts.
                    var localEndPoint = new TcpListener(IPAddress.Loopback, port);
                    localEndPoint.Start();
                    localEndPoint.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }

            // Reached only when every listed port is taken.
            throw new WebException("No http port is free for authentication");
        }
    }
}
