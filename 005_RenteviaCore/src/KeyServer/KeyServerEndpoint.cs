namespace Rentevia.Core.KeyServer
{
    /// <summary>
    /// Names of the key server's REST endpoints, relative to the API base URL. Replies name their
    /// record type after the endpoint, so the same names tell key holder types apart.
    /// </summary>
    public static class KeyServerEndpoint
    {
        public const string Users = "users";
        public const string KeyHolder = "keyholders";
        public const string Groups = "groups";
        public const string Memberships = "memberships";
        public const string Organizations = "organizations";
        public const string Invitations = "invitations";
        /// <summary>
        /// Answers with the current client state under its own name.
        /// </summary>
        public const string Canary = "canary";
    }

    /// <summary>
    /// Ids that stand for a record by its relation to the signed-in user.
    /// </summary>
    public static class KeyServerObjectOwnership
    {
        public const string Self = "me";
    }
}
