/*
 * Runs an analytics pipeline behind a shared entry point. The constructor shares a user-data
 * object with Activity, fetches server settings if the user opted in, and creates the entry point
 * without a receiver chain. Reload pauses the entry point when the user or server disables
 * analytics. Otherwise it rebuilds the chain and resumes it, using whatever encryption key
 * TrySetUser last stored. Reload, Pause and Stop run under one lock. ServerAnalyticsSettings is
 * the JSON shape read from the settings endpoint.
 */
using System;
using System.Linq;
using Rentevia;
using Fenvivia.Common.Analytics.Base;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Http;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.ProtocolV4;
using Constants = Fenvivia.Common.ProtocolV4.Constants;
using Rentevia.Core;
using System.Threading;
using Fenvivia.Common.Analytics.Config;
using Newtonsoft.Json;

namespace Fenvivia.Common.Analytics.Base
{
    public abstract class AbstractAnalyticsService
    {
        /// <summary>
        /// Taken from a shared singleton; UserEnabled and AnalyticsServerEnabled decide in Reload
        /// whether the pipeline runs.
        /// </summary>
        private readonly IAnalyticsSettings _analyticsSettings = DefaultRenteviaSettings.Instance.AnalyticsSettings;
        private readonly string _authToken;
        private readonly EntryPoint _entryPoint;
        private readonly string _environmentToken;
        private readonly string _path;
        private readonly IHttpClient _httpClient;
        private readonly object _lock;
        /// <summary>
        /// Readonly and handed to the entry point at creation, so once Stop cancels it, it stays
        /// cancelled for this instance.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly string _apiUrl;
        private readonly UserData _userData;
        /// <summary>
        /// Stays null until TrySetUser supplies a key; while it is null, Reset clears session
        /// identity and adds no encryptor.
        /// </summary>
        private IAesKey _key;
        /// <summary>
        /// Replaced on every Reset; the previous source is cancelled first, so the token given to
        /// the old factory is signalled.
        /// </summary>
        private CancellationTokenSource _sessionCancellationTokenSource;

        protected AbstractAnalyticsService(string url, string authToken, string environmentToken)
        {
            _apiUrl = url;
            _userData = new UserData();
            // The protected properties below write into this same object, so their changes are
            // visible through Activity.StaticUserData.
            Activity.StaticUserData = _userData;

            _authToken = authToken;
            _environmentToken = environmentToken;

            _path = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.Analytics), "events"); 
            _httpClient = new HttpClient();

            _lock = new object();
            _cancellationTokenSource = new CancellationTokenSource();
            // GetSettings returns null on any failure, and that null is passed to
            // UpdateServerSettings unchanged.
            if (_analyticsSettings.UserEnabled)
            {
                _analyticsSettings.UpdateServerSettings(GetSettings());
            }
            _key = null;

            // The consent delegate reads UserEnabled on each call, so later changes to the setting
            // are seen without recreating the entry point.
            _entryPoint = EntryPoint.Create(pipeChainFactory: null,
                didUserEnableAnalytics: () => _analyticsSettings.UserEnabled,
                cancellationToken: _cancellationTokenSource.Token);
            Activity.EntryPoint = _entryPoint;
        }

        protected string AppVersion
        {
            get => _userData.AppVersion;
            set => _userData.AppVersion = value;
        }

        protected string ClientId
        {
            get => _userData.ClientId;
            set => _userData.ClientId = value;
        }

        protected string Platform { get => _userData.Platform; set => _userData.Platform = value; }

        protected string DeviceId
        {
            get => _userData.DeviceId;
            set => _userData.DeviceId = value;
        }

        protected string UserId
        {
            get => _userData.UserId;
            set => _userData.UserId = value;
        }

        protected string AccountType
        {
            get => _userData.AccountType;
            set => _userData.AccountType = value;
        }

        /// <summary>
        /// Returns true only when the chain was rebuilt and resumed. It returns false when
        /// analytics is disabled or Reset throws, and in both cases the entry point is left paused.
        /// </summary>
        protected bool Reload()
        {
            lock (_lock)
            {
                if (!_analyticsSettings.UserEnabled || !_analyticsSettings.AnalyticsServerEnabled)
                {
                    _entryPoint.Pause();
                }
                else
                {
                    try
                    {
                        Reset(_key);
                        _entryPoint.Continue();
                        return true;
                    }
                    catch (Exception e)
                    {
                        _entryPoint.Pause();
                        Log.Analytics.Error("Reloading analytic service failed", e);
                    }
                }
                return false;
            }
        }

        protected void OnAnalyticsSettingsChanged()
        {
            Reload();
        }

        public void Start()
        {
            Reload();
        }

        public void Pause()
        {
            lock (_lock)
                _entryPoint.Pause();
        }

        /// <summary>
        /// With wait set, this blocks for up to maxWaitTimeInMs (default 1000, one second) while
        /// holding the lock, so concurrent Reload or Pause calls wait as well.
        /// </summary>
        public void Stop(bool wait = false, int maxWaitTimeInMs = 1000)
        {
            lock (_lock)
            {
                _cancellationTokenSource.Cancel();
                if (wait)
                    _entryPoint.Runner.Wait(TimeSpan.FromMilliseconds(maxWaitTimeInMs));
            }
        }

        private void Reset(IAesKey key)
        {
            _sessionCancellationTokenSource?.Cancel();
            _sessionCancellationTokenSource = new CancellationTokenSource();

            // Clears AccountType, DeviceId and UserId on the shared user data; AppVersion,
            // ClientId and Platform are kept.
            if (key == null)
                ResetSession();

            // Stages are added in this order: change filter, then the encryptor only when a key
            // exists, then a disk persister at _path capped at MaxItemCount. After those come the
            // bulker grouping BulkSize items, exponential backoff, and the HTTP endpoint.
            var factory = new PipeChainFactory(_sessionCancellationTokenSource.Token);
            factory.AddChangeFilter();
            if(key != null)
                factory.AddEncryptor(key);
            factory.AddPersister(_path, _analyticsSettings.MaxItemCount)
                .AddBulker(_analyticsSettings.BulkSize, _analyticsSettings.MaxItemCount)
                .AddExponentialBackoff()
                .CreateAnalyticsEndPoint(_httpClient, _apiUrl, _authToken, _environmentToken);

            // The new chain replaces the receiver of the same entry point, so callers holding
            // Activity.EntryPoint need no update.
            _entryPoint.SwapReceiver(factory);
        }

        private void ResetSession()
        {
            AccountType = null;
            DeviceId = null;
            UserId = null;
        }

        /// <summary>
        /// A null key calls Stop and returns false, leaving any earlier _key in place. Otherwise
        /// the key is stored and Reload's result is returned.
        /// </summary>
        protected bool TrySetUser(IAesKey key)
        {
            if (key == null)
            {
                Stop();
                Log.Analytics.Warn("Key null, unable to start analytics service", null);
                return false;
            }

            _key = key;
            return Reload();
        }

        /// <returns>Null only on error</returns>
        private IBaseAnalyticsSettings GetSettings()
        {
            try
            {
                // "settings" is appended directly, so a base of "/api/" gives "/api/settings" and
                // a base without a trailing slash would not insert one.
                var request = new HttpRequest(HttpMethod.GET, _apiUrl + $"settings");
                request.AddHeader(ProtocolV4.Constants.HTTP_X_AUTHTOKEN_KEY, $"Bearer {_authToken}");
                // Any failure in the request, in reading the content or in JSON parsing is caught
                // below, and the method returns null.
                return JsonConvert.DeserializeObject<ServerAnalyticsSettings>(_httpClient.Execute(request, CancellationToken.None).Content.ToString());
            }
            catch (Exception e)
            {
                Log.Analytics.Error("Unable to get analytics setting from rentevia-api",e);
            }
            return null;
        }

        protected abstract void OnUserDidChange();
    }

    public class ServerAnalyticsSettings : IBaseAnalyticsSettings
    {
        /// <summary>
        /// These defaults of 5 and 4000 remain when the JSON omits the keys; analyticsEnabled
        /// defaults to false.
        /// </summary>
        private int _bulkSize = 5;
        private int _maxItemCount = 4000;
        private bool _analyticsServerEnabled;

        public ServerAnalyticsSettings()
        {
        }

        [JsonProperty("bulkSize")]
        public int BulkSize
        {
            get => _bulkSize;
            set => _bulkSize = value;
        }

        [JsonProperty("maxItemCount")]
        public int MaxItemCount
        {
            get => _maxItemCount;
            set => _maxItemCount = value;
        }

        [JsonProperty("analyticsEnabled")]
        public bool AnalyticsServerEnabled
        {
            get => _analyticsServerEnabled;
            set => _analyticsServerEnabled = value;
        }
    }
}
