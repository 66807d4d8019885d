/*
 * Holds the key server session and user values (access token, refresh token, client state and
 * local key file path) as a settings object whose properties carry fixed JSON names. Every setter
 * goes through the inherited Set helper, passing the backing field by reference. Clearing happens
 * at two levels: ResetSession, and ResetUser, which builds on it. Id and Encrypted give constant
 * answers for every instance.
 */
namespace Rentevia.Core
{
    using Newtonsoft.Json;
    using Fenvivia.Common;
    using Fenvivia.Common.Helpers;
    using Fenvivia.Common.Storage.Settings;

    public class KeyServerSettings : SecObservableObject, IKeyServerSettings
    {
        private string accessToken;
        private string localKeyFilePath;
        private string refreshToken;
        private string clientState;

        public KeyServerSettings()
        {
        }

        /// <summary>
        /// Gets or sets local KeyFile path.
        /// </summary>
        [JsonProperty("localKeyFilePath")]
        public string LocalKeyFilePath
        {
            get
            {
                var result = this.localKeyFilePath;

                return result;
            }
            set => this.Set(() => this.LocalKeyFilePath, ref this.localKeyFilePath, value);
        }

        /// <summary>
        /// Gets or sets cryptotoken refresh token.
        /// </summary>
        [JsonProperty("refreshToken")]
        public string RefreshToken
        {
            get
            {
                var result = this.refreshToken;

                return result;
            }
            set => this.Set(() => this.RefreshToken, ref this.refreshToken, value);
        }

        /// <summary>
        /// Gets or sets cryptotoken access token.
        /// </summary>
        [JsonProperty("accessToken")]
        public string AccessToken
        {
            get
            {
                var result = this.accessToken;

                return result;
            }
            set => this.Set(() => this.AccessToken, ref this.accessToken, value);
        }

        /// <summary>
        /// Gets or sets cryptotoken client state.
        /// </summary>
        [JsonProperty("clientState")]
        public string ClientState
        {
            get
            {
                var result = this.clientState;

                return result;
            }
            set => this.Set(() => this.ClientState, ref this.clientState, value);
        }

        /// <summary>
        /// Clears only the access token and client state; RefreshToken and LocalKeyFilePath keep
        /// their values.
        /// </summary>
        public void ResetSession()
        {
            this.AccessToken = null;
            this.ClientState = null;
        }

        /// <summary>
        /// Calls ResetSession first, so after this call all four stored values are null.
        /// </summary>
        public void ResetUser()
        {
            this.ResetSession();
            this.RefreshToken = null;
            this.LocalKeyFilePath = null;
        }

        /// <summary>
        /// Same effect as ResetUser; the class has no values beyond those four to clear.
        /// </summary>
        public void Reset()
        {
            this.ResetUser();
        }

        /// <summary>
        /// Constant identifier, the same for every instance.
        /// </summary>
        public string Id => "KeyServerSettings";

        /// <summary>
        /// Always true for this class.
        /// </summary>
        public bool Encrypted => true;
    }
}
