using System;
using System.Linq;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.Exceptions;
using System.Threading;
using System.Collections.Generic;
using Fenvivia.Common.IO;

namespace Fenvivia.Common.Storage.Implementation.Filespots
{

    /// <summary>
    /// Authenticator for the Filespots service: signs in with user name and password, then has the
    /// user pick a server and a workspace, and keeps the tokens refreshed.
    /// </summary>
    public class FilespotsStorageAuthenticator : AbstractCloudStorageAuthenticator
    {
        #region Public properties


        /// <summary>
        /// Both values come from the same key entry: index 0 is the client id, index 1 the secret,
        /// sent as Basic authorization on token requests.
        /// </summary>
        private static readonly string ClientId = ApiKeys.GetKey(typeof(FilespotsStorageAuthenticator))[0];
        private static readonly string ClientSecret = ApiKeys.GetKey(typeof(FilespotsStorageAuthenticator))[1];

        /// <summary>
        /// Workspace id.
        /// </summary>
        [JsonProperty("workspaceId")]
        public string WorkspaceId { get; set; }

        /// <summary>
        /// Server id.
        /// </summary>
        [JsonProperty("serverId")]
        public string ServerId { get; set; }

        /// <summary>
        /// Refresh token.
        /// </summary>
        [JsonProperty("refreshToken")]
        public string RefreshToken { get; set; }

        /// <summary>
        /// Access token.
        /// </summary>
        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets the IAuthenticator type.
        /// </summary>
        [JsonProperty("authenticatorId")]
        public AuthenticatorType Type => AuthenticatorType.Filespots;

        /// <summary>
        /// Gets the IStorageOperator.
        /// </summary>
        [JsonIgnore]
        public override IStorageOperator Operator => _storageOperator ??
                                                  (_storageOperator = new FilespotsStorageOperator(this, ServerId,
                                                      WorkspaceId));
        #endregion

        #region Private fields

        /// <summary>
        /// Saved by Init so the callbacks from the credential and list dialogs, which run later,
        /// can still honour cancellation.
        /// </summary>
        private CancellationToken _cancellationToken;

        private IStorageOperator _storageOperator;

        private List<Server> _serverList;
        private List<Workspace> _workspaceList;

        #endregion


        /// <summary>
        /// Initialize authentication for the filespots api.
        /// </summary>
        public override void Init(CancellationToken cancellationToken)
        {
            // Store the token before showing the dialog, since TryLogin reads it when the user
            // submits.
            _cancellationToken = cancellationToken;
            // Login is driven by callbacks: credentials go to TryLogin, which shows the server
            // list, whose choice shows the workspace list; success is only signalled after the
            // workspace is picked.
            StorageService.StorageAuthCredentialsDelegate.ShowUserPasswordInput(Type,TryLogin);

        }

        /// <summary>
        /// Sets up the header to each request to filespots api.
        /// </summary>
        protected internal override void AddAuthorization(HttpRequest request)
        {
            // Every call made through this authenticator sends the current access token as a
            // bearer token.
            request.AddHeader(Consts.HttpHeaderContentAuthorization, Consts.HttpBearerPreamble + AccessToken);
        }

        /// <summary>
        /// Gets a new access token.
        /// </summary>
        protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
        {
            try
            {
                // Replaces both tokens from the refresh response; a null in either is treated as
                // failure.
                this.TryTokenLogin(RefreshToken);
                // Parse the result and store the relevant data.
                if (AccessToken == null || RefreshToken == null)
                    throw new RefreshingAuthenticatorFailedException();

                OnAuthenticationSuccess();
            }
            // Could not refresh the access token, probably because the RefreshToken got invalid. Try to reauthenticate with user credentials.
            catch (Exception)
            {
                // Any failure, including the null-token check, falls back to a full interactive
                // login instead of raising.
                Init(cancellationToken);
            }
        }

        #region Helpers

        private void TryLogin(string userName, string password)
        {
            _cancellationToken.ThrowIfCancellationRequested();

            // Request access token and refresh token from the API using user credentials.
            TryUserLogin(userName, password);

            // Parse the result and store the relevant data.
            if (AccessToken == null || RefreshToken == null)
            {
                // Thrown before the server list is fetched, since that request needs a valid
                // access token.
                throw new CloudStorageException("Could not log in in the service using your credentials");
            }

            // Get the list of Servers.
            _serverList = GetServerList();

            // Check if the operation was successful and the list may be processed or otherwise.
            if (_serverList == null || _serverList.Count == 0)
                throw new CloudStorageException("Could not retrieve the server list from the server");
            // The dialog shows names only; the selected index is mapped back to _serverList, so
            // the order must not change between display and selection.
            var displayedOptions = _serverList.Select(server => server.Name).ToList();

            // The server choice is handled in TrySetEntityFromServerList.
            StorageService.StorageAuthCredentialsDelegate.ShowListSelection(Type,displayedOptions, TrySetEntityFromServerList);
        }

        private void TrySetEntityFromServerList(int selection)
        {
            _cancellationToken.ThrowIfCancellationRequested();

            // Set the server we chose.
            ServerId = _serverList[selection].Id;

            // Get the workspaces from the Servers.
            _workspaceList = GetWorkspaces();

            // Check if the operation was successful and the list may be processed or otherwise.
            if (_workspaceList == null || _workspaceList.Count == 0)
                throw new CloudStorageException("Could load workspaces in from chosen server");
            // As with servers, the index returned by the dialog indexes _workspaceList directly.
            var displayedOptions = _workspaceList.Select(server => server.Name).ToList();

            StorageService.StorageAuthCredentialsDelegate.ShowListSelection(Type,displayedOptions, TrySetEntityFromWorkspaceList);
        }

        private void TrySetEntityFromWorkspaceList(int selection)
        {
            _cancellationToken.ThrowIfCancellationRequested();

            // Set the entity we chose.
            WorkspaceId = _workspaceList[selection].Id;

            // Only reached after a server and a workspace have been chosen, so both ids are set
            // when success is signalled.
            OnAuthenticationSuccess();
        }


        /// <summary>
        /// Checks user credentials to the filespots api.
        /// </summary>
        /// <param name="username">Email</param>
        /// <param name="password">Passowrd</param>
        private void TryUserLogin(String username, String password)
        {
            // The JSON is built by the serializer, so quotes or backslashes in the user name or
            // password are escaped.
            string data = JsonConvert.SerializeObject(new { username = username, password = password });

            var httpRequest = new HttpRequest(HttpMethod.POST, Consts.UrlAuthorization);
            var innerHttpResquest = new StringContent(data);
            innerHttpResquest.AddHeader(Consts.HttpHeaderContentType, Consts.HttpHeaderContentTypeApplicationJson);
            httpRequest.Content = innerHttpResquest;
            httpRequest.HttpAuthorization = new HttpAuthorization(ClientId, ClientSecret, HttpAuthorization.HttpAuthorizationType.Basic);

            // These token requests run without the cancellation token and outside the
            // authenticator's own authorization.
            var httpClient = HttpClientFactory.Create(null, true);
            var httpResponse = httpClient.Execute(httpRequest, CancellationToken.None);

            var authentication = JsonConvert.DeserializeObject<Authentication>(((StringContent)httpResponse.Content).ContentString);

            AccessToken = authentication.AccessToken;
            RefreshToken = authentication.RefreshToken;
        }


        /// <summary>
        /// Checks refresh token to the filespots api.
        /// </summary>
        /// <param name="refreshToken">Refresh token</param>
        private void TryTokenLogin(String refreshToken)
        {
            // Same endpoint and client credentials as the password login, with a refresh token
            // grant instead.
            string data = String.Format("{{\"grant_type\": \"refresh_token\", \"refresh_token\": \"{0}\"}}", refreshToken);

            var httpRequest = new HttpRequest(HttpMethod.POST, Consts.UrlAuthorization);
            var innerHttpResquest = new StringContent(data);
            innerHttpResquest.AddHeader(Consts.HttpHeaderContentType, Consts.HttpHeaderContentTypeApplicationJson);
            httpRequest.Content = innerHttpResquest;

            httpRequest.HttpAuthorization = new HttpAuthorization(ClientId, ClientSecret, HttpAuthorization.HttpAuthorizationType.Basic);

            var httpClient = HttpClientFactory.Create(null, true);
            var httpResponse = httpClient.Execute(httpRequest, CancellationToken.None);

            var authentication = JsonConvert.DeserializeObject<Authentication>(((StringContent)httpResponse.Content).ContentString);

            AccessToken = authentication.AccessToken;
            RefreshToken = authentication.RefreshToken;
        }

        /// <summary>
        /// Gets the list of Filespots Servers the Authorization User has access to.
        /// </summary>
        /// <returns>List of Filespots Servers</returns>
        private List<Server> GetServerList()
        {
            var httpRequest = new HttpRequest(HttpMethod.GET, Consts.UrlServers);
            httpRequest.AddHeader(Consts.HttpHeaderContentAuthorization, Consts.HttpBearerPreamble + AccessToken);

            var httpClient = HttpClientFactory.Create(null, true);
            var httpResponse = httpClient.Execute(httpRequest, CancellationToken.None);
            var serverList =
                JsonConvert.DeserializeObject<ServerList>(((StringContent) httpResponse.Content).ContentString);

            return serverList.Servers;
        }

        /// <summary>
        /// Gets the list of Workspaces in a Filespots Server the Authorization User has access to.
        /// </summary>
        /// <returns>Workspace list</returns>
        private List<Workspace> GetWorkspaces()
        {
            // Workspaces are listed per server, so ServerId must be set before this call.
            var httpRequest = new HttpRequest(HttpMethod.GET, Consts.UrlServers + "/" + ServerId + "/workspaces");
            httpRequest.AddHeader(Consts.HttpHeaderContentAuthorization, Consts.HttpBearerPreamble + AccessToken);

            var httpClient = HttpClientFactory.Create(null, true);
            var httpResponse = httpClient.Execute(httpRequest, CancellationToken.None);
            var workspaceList =
                JsonConvert.DeserializeObject<WorkspaceList>(((StringContent) httpResponse.Content).ContentString);

            return workspaceList.Workspaces;
        }

        #endregion

    }
}
