/*
 * Base for WebDAV storage authenticators that check a server address and credentials and keep them
 * as JSON-serializable settings. TryAuthenticate can pin the server's certificate to a thumbprint.
 * It then sends a PROPFIND request with the credentials and accepts the settings only when the
 * server answers 207. RefreshAuthorization hands a refresh on to Init, with the caller's
 * cancellation token.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Declaration;
using System;
using System.Diagnostics;
using System.Threading;

namespace Fenvivia.Common.Storage.Implementation.WebDAV
{
    public abstract class AbstractWebDAVStorageAuthenticator : AbstractCloudStorageAuthenticator
    {
        /// <summary>
        /// 207 Multi-Status is the WebDAV reply to a successful PROPFIND; any other code, including
        /// a plain 200, counts as a failed login.
        /// </summary>
        private const int MultiStatus = 207;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _baseUrl;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _username;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _password;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _certificateThumbprint;

        protected IStorageOperator _operator;

        /// <summary>
        /// These JSON names are the keys used when the settings are serialized, password included,
        /// so renaming them breaks reading stored settings.
        /// </summary>
        [JsonProperty("baseUrl")]
        public string BaseUrl
        {
            get
            {
                return this._baseUrl;
            }
            set
            {
                this._baseUrl = value;
            }
        }

        [JsonProperty("username")]
        public string Username
        {
            get
            {
                return this._username;
            }
            set
            {
                this._username = value;
            }
        }

        [JsonProperty("password")]
        public string Password
        {
            get
            {
                return this._password;
            }
            set
            {
                this._password = value;
            }
        }

        [JsonProperty("certificateThumbprint")]
        public string CertificateThumbprint
        {
            get
            {
                return this._certificateThumbprint;
            }
            set
            {
                this._certificateThumbprint = value;
            }
        }

        protected AbstractWebDAVStorageAuthenticator()
        {
        }

        /// <summary>
        /// Returns false on every failure instead of throwing: an unknown scheme, empty
        /// credentials, a non-207 reply or any exception.
        /// </summary>
        internal bool TryAuthenticate(string baseUrl, string username, string password, string certificateThumbprint)
        {
            try
            {
                // The scheme and port checks and the pinning run only when a thumbprint is given;
                // without one the address goes straight to the request.
                if (certificateThumbprint != null)
                {
                    // A missing or unusable port in the address shows up here as a value outside
                    // 1–65535, which the checks below replace with a default.
                    UriBuilder uriBuilder = new UriBuilder(baseUrl);
                    int port = uriBuilder.Port;
                    string scheme = null;
                    if (baseUrl.StartsWith(i.fl(1103753911)))
                    {
                        scheme = i.fl(1103753911);
                    }
                    else if (baseUrl.StartsWith(i.fl(1103753867)))
                    {
                        scheme = i.fl(1103753867);
                    }

                    if (scheme == null)
                    {
                        return false;
                    }

                    // Example: with port -1, an address with the first recognised prefix gets 443
                    // and one with the second prefix gets 80; port 8443 is kept as it is.
                    bool portOutOfRange = port <= 0 || port > 65535;
                    if (portOutOfRange && scheme.Equals(i.fl(1103753911)))
                    {
                        port = 443;
                    }
                    else if (portOutOfRange && scheme.Equals(i.fl(1103753867)))
                    {
                        port = 80;
                    }

                    if (port <= 0 || port > 65535)
                    {
                        return false;
                    }

                    // The server's certificate must hold the thumbprint, as for the operator's
                    // requests; the request's host carries the port when it is not the default.
                    SSLVerifierHelper.Implementation.AddSSLVerifier(new SSLVerifier(new[] { uriBuilder.Host, uriBuilder.Host + ":" + port }, new[] { certificateThumbprint }));
                }

                // The request is built from the caller's baseUrl, not from BaseUrl, so a failed
                // attempt is checked without touching the stored settings.
                HttpRequest request = new HttpRequest(HttpMethod.PROPFIND, baseUrl);
                request.AddHeader(i.fl(1103753886), i.fl(1103728867));
                request.HttpAuthorization = new HttpAuthorization(username, password);
                // Network and TLS errors, including a certificate that fails the pinned
                // thumbprint, are caught below and return false.
                HttpResponse response = HttpClientFactory.Create(null, false).Execute(request, default(CancellationToken));

                // Empty or null credentials give false whatever the server answered, so anonymous
                // access is never stored as an authenticated setup.
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                {
                    return false;
                }

                if ((int)response.StatusCode != MultiStatus)
                {
                    return false;
                }

                // The settings are assigned only here, after every check has passed, so a failed
                // attempt leaves the earlier values in place.
                this.BaseUrl = baseUrl;
                this.Username = username;
                this.Password = password;
                this.CertificateThumbprint = certificateThumbprint;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
        {
            // The same token is passed on, so cancelling the refresh cancels the work done by
            // Init.
            this.Init(cancellationToken);
        }
    }
}
