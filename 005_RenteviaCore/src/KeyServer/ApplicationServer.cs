namespace Rentevia.Core.KeyServer
{
    /// <summary>
    /// Holds the endpoints and app credentials for one key-server deployment; instances are built
    /// only inside this class, so callers reach them through Current.
    /// </summary>
    public class ApplicationServer
    {
        /// <summary>
        /// Fields are hidden from the debugger so the credentials and endpoints do not show up in
        /// watch windows.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string host;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string cookieDomain;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string appUrl;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string apiUrl;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string clientId;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string clientSecret;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string whisplyUrl;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string whisplyClientId;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string analyticsUrl;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string analyticsSecret;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string msTeamsAppId;

        private ApplicationServer(string host, string cookieDomain, string appUrl, string apiUrl, string clientId, string clientSecret, string whisplyUrl, string whisplyClientId, string analyticsUrl, string analyticsSecret, string msTeamsAppId)
        {
            this.host = host;
            this.cookieDomain = cookieDomain;
            this.appUrl = appUrl;
            this.apiUrl = apiUrl;
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            this.whisplyUrl = whisplyUrl;
            this.whisplyClientId = whisplyClientId;
            this.analyticsUrl = analyticsUrl;
            this.analyticsSecret = analyticsSecret;
            this.msTeamsAppId = msTeamsAppId;
        }

        /// <summary>
        /// Each value comes from p.es with its own argument; the order of the calls must match the
        /// constructor's parameter order, since all eleven are plain strings and a swap would still
        /// compile. The addresses and the client id and secret come from the program's settings
        /// instead where these set them (see Setting).
        /// </summary>
        private static readonly ApplicationServer productionServer = new ApplicationServer(Setting(nameof(Host)) ?? p.es(1621398857), p.es(1621398902), Setting(nameof(AppUrl)) ?? p.es(1621398808), Setting(nameof(ApiUrl)) ?? p.es(1621398845), Setting(nameof(ClientId)) ?? p.es(1621398737), Setting(nameof(ClientSecret)) ?? p.es(1621398760), Setting(nameof(WhisplyUrl)) ?? p.es(1621398707), p.es(1621398618), Setting(nameof(AnalyticsUrl)) ?? p.es(1621398583), p.es(1621398541), p.es(1621398502));

        /// <summary>
        /// The value of the program's .config (appSettings) under "ApplicationServer." and the
        /// property's name, e.g. "ApplicationServer.ApiUrl"; null where none is set.
        /// </summary>
        private static string Setting(string name)
        {
            return System.Configuration.ConfigurationManager.AppSettings[nameof(ApplicationServer) + "." + name];
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static readonly ApplicationServer currentServer = productionServer;

        /// <summary>
        /// Every caller shares this single instance, so all requests go to the same endpoints.
        /// </summary>
        public static ApplicationServer Current
        {
            get
            {
                return currentServer;
            }
        }

        public string Host
        {
            get
            {
                return host;
            }
        }

        public string CookieDomain
        {
            get
            {
                return cookieDomain;
            }
        }

        public string AppUrl
        {
            get
            {
                return appUrl;
            }
        }

        public string ApiUrl
        {
            get
            {
                return apiUrl;
            }
        }

        public string ClientId
        {
            get
            {
                return clientId;
            }
        }

        public string ClientSecret
        {
            get
            {
                return clientSecret;
            }
        }

        public string WhisplyUrl
        {
            get
            {
                return whisplyUrl;
            }
        }

        public string WhisplyClientId
        {
            get
            {
                return whisplyClientId;
            }
        }

        public string AnalyticsUrl
        {
            get
            {
                return analyticsUrl;
            }
        }

        public string AnalyticsSecret
        {
            get
            {
                return analyticsSecret;
            }
        }

        public string MSTeamsAppId
        {
            get
            {
                return msTeamsAppId;
            }
        }

        /// <summary>
        /// The address the secure-link page opens once the link is shared; a value of the deployment
        /// that its hidden strings would hold, and none is given here.
        /// </summary>
        public string WhisplySharingSuccessScheme
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Whether the error page offers to trust a certificate that fails the check; the built
        /// certificate check refuses any certificate with policy errors, so it does not.
        /// </summary>
        public bool AllowCustomCertificatePinning
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Pins the certificate for this server's requests, and keeps its thumbprint in the
        /// application settings when asked to.
        /// </summary>
        public void AddCustomCertificate(Fenvivia.Common.Http.CertificateInfo certificateInfo, bool permanently)
        {
            Fenvivia.Common.Http.SSLVerifierHelper.Implementation.AddSSLVerifier(new Fenvivia.Common.Http.SSLVerifier(new[] { host }, new[] { certificateInfo.Thumbprint }));
            if (permanently)
            {
                DefaultRenteviaSettings.Instance.ApplicationSettings.CustomCertificateThumbprints.Add(certificateInfo.Thumbprint);
            }
        }
    }
}
