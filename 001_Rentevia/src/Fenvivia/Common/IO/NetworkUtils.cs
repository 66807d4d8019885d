/*
 * Network helpers that share no state. One checks for a usable physical connection, one recognises
 * WebDAV-over-SSL UNC paths, one finds a free loopback port and one runs a time-limited probe of
 * the modern file API. GetUnusedPort throws WebException only after every listed port fails.
 * IsModernFileApiSupported turns cancellation into false but lets other exceptions through.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Fenvivia.Common.Net45.Helpers;

namespace Fenvivia.Common.IO
{
    public static partial class NetworkUtils
    {
        /// <summary>
        /// minimumSpeed is compared with NetworkInterface.Speed, which is in bits per second, so
        /// the default of 10000000 accepts interfaces of 10 Mbit/s or faster.
        /// </summary>
        public static bool IsNetworkAvailable(long minimumSpeed = 10000000)
        {
            // The cheap global check runs first; if the system reports no network at all, the
            // per-interface scan is skipped.
            if (!NetworkInterface.GetIsNetworkAvailable())
                return false;

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // The first interface that passes every test ends the scan with true. It must be
                // up, neither loopback nor tunnel, and fast enough. Neither its description nor
                // its name may contain Strings.VirtualInterface, and its description may not equal
                // Strings.HyperVNetworkAdapter; all text tests ignore case.
                if (ni.OperationalStatus == OperationalStatus.Up
                    && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback
                    && ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel && ni.Speed >= minimumSpeed
                    && !ni.Description.CaseInsensitiveContains(Strings.VirtualInterface)
                    && !ni.Name.CaseInsensitiveContains(Strings.VirtualInterface)
                    && !ni.Description.CaseInsensitiveEquals(Strings.HyperVNetworkAdapter))
                    return true;
            }

            return false;
        }

        public static bool IsWebDAVPath(string uncPath)
        {
            // Both tests must hold. The path must start with two backslashes, so a path written
            // with forward slashes fails. Some separator-split segment, in any position, must also
            // match Strings.DavSslPrefix ignoring case.
            var segments = Path.Split(uncPath);
            return uncPath.StartsWith($"{Path.DirectorySeparatorChar}{Path.DirectorySeparatorChar}") &&
                   segments.CaseInsensitiveContains(Strings.DavSslPrefix);
        }

        public static int GetUnusedPort()
        {
            // Ports are tried in this fixed order. A port is returned as soon as a listener can
            // bind and start on it. The listener is stopped before returning, so the caller must
            // bind the port itself.
            int[] possiblePorts = { 51066, 42321, 36994, 20834, 42823, 36960, 17049, 62505, 62261, 57345 };
            foreach (int port in possiblePorts)
            {
                try
                {
                    var tcpListener = new TcpListener(IPAddress.Loopback, port);
                    tcpListener.Start();
                    tcpListener.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
            }

            // Reached only after binding failed with SocketException on all ten ports.
            throw new WebException("GetUnusedPort: no port available for webserver");
        }

        public static bool IsModernFileApiSupported(string path, int timeoutMs = 3000)
        {
            try
            {
                // ProbeModernFileApi runs on a new task limited to timeoutMs. An
                // OperationCanceledException is logged as a warning and yields false; any other
                // exception is not caught here.
                return TaskHelper.ExecuteOnNewTask<bool>(timeoutMs,
                    cancellationToken => ProbeModernFileApi(path, cancellationToken));
            }
            catch (OperationCanceledException e)
            {
                Fenvivia.Common.Logging.Log.Network.Warn(e);
                return false;
            }
        }
    }
}
