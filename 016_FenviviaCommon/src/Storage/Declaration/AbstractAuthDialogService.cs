namespace Fenvivia.Common.Storage.Declaration {
    /// <summary>
    /// Turns a credentialFactory authenticate call into a request to open a ui dialog
    /// </summary>
    public abstract class AbstractAuthDialogService
    {
        /// <summary>
        /// Asynchronously opens an authentication dialog and returns a delegate for user to user backchanneling
        /// </summary>
        /// <returns>The passed delegate needs to be called as last user to user action info.</returns>
        public abstract ILocationAuthDelegate GetAuthDialog ( );
    }
}
