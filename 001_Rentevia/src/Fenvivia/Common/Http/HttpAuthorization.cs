/*
 * Carries a username, a password and an authorization scheme. The parameterless constructor sets
 * None, the username-and-password constructor sets Undefined, and the third constructor takes the
 * scheme from the caller.
 */
namespace Fenvivia.Common.Http
{
    /// <summary>
    /// Represents an HttpAuthorization
    /// </summary>
    public class HttpAuthorization
    {
        private HttpAuthorization.HttpAuthorizationType type;
        private string username;
        private string password;

        public HttpAuthorization()
        {
            this.Type = HttpAuthorizationType.None;
        }

        public HttpAuthorization(string username, string password)
        {
            this.Type = HttpAuthorizationType.Undefined;
            this.Username = username;
            this.Password = password;
        }

        public HttpAuthorization(string username, string password, HttpAuthorizationType type)
        {
            this.Type = type;
            this.Username = username;
            this.Password = password;
        }

        public HttpAuthorizationType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        public string Username
        {
            get { return this.username; }
            set { this.username = value; }
        }

        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        /// <summary>
        /// The numbers are explicit, so each member keeps its numeric value whatever the
        /// declaration order. Basic is 0, the value any unset variable of this type holds.
        /// </summary>
        public enum HttpAuthorizationType
        {
            Basic = 0,
            Digest = 1,
            Undefined = 2,
            None = 3
        }
    }
}
