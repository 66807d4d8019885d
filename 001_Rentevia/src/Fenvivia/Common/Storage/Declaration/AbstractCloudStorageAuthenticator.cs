using System;
using System.Threading;
using Fenvivia.Common.Http;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.Declaration
{
    /// <summary>
    /// The <c>AbstractCloudStorageAuthenticator</c> class provides basic functionality for 
    /// cloud storage authenticator objects. These objects are set on an authenticated network 
    /// interface during execution of the login process to the cloud-based storage service.
    /// </summary>
    /// <remarks>
    /// Implement the abstract methods of this class to add storage-specific authentication details 
    /// and additional authorization properties.
    /// </remarks>
    public abstract class AbstractCloudStorageAuthenticator : IStorageAuthenticator
    {
        /// <summary>
        /// Stays null until a caller sets AuthCompletionDelegate; the OnAuthentication helpers
        /// below call it without a null check, so it must be set before any of them runs.
        /// </summary>
        private IStorageAuthCompletionDelegate _authCompletionDelegate;

        /// <summary>
        /// Returns the instance of the IStorageOperator implementation that uses this 
        /// authenticator object.
        /// </summary>
        public abstract IStorageOperator Operator { get; }

        /// <summary>
        /// A completion delegate that is called if the authentication process finished.
        /// </summary>
        public IStorageAuthCompletionDelegate AuthCompletionDelegate { get { return _authCompletionDelegate; } set { _authCompletionDelegate = value; } }

        protected AbstractCloudStorageAuthenticator()
        {

        }
        /// <summary>
        /// Add authorization to an HttpRequest object.
        /// </summary>
        /// <param name="request">Request message which will be submitted to the cloud storage server in a future operation.</param>
        protected internal abstract void AddAuthorization(HttpRequest request);

        /// <summary>
        /// Refresh the security token or some other state value with proper calls to
        /// the cloud storage provider servers.
        /// </summary>
        /// <param name="cancellationToken">The token to observe.</param>
        protected internal abstract void RefreshAuthorization(CancellationToken cancellationToken);

        /// <summary>
        /// Initializes the authenticator and starts the login process.
        /// </summary>
        /// <param name="cancellationToken">The token to observe.</param>
        public abstract void Init(CancellationToken cancellationToken);

        /// <summary>
        /// Derived classes call these helpers to report the outcome of Init or
        /// RefreshAuthorization; each one forwards straight to the completion delegate.
        /// </summary>
        protected virtual void OnAuthenticationSuccess()
        {
            // Throws NullReferenceException if no completion delegate has been assigned.
            AuthCompletionDelegate.OnAuthenticationSuccess();
        }

        protected virtual void OnAuthenticationRefreshed()
        {
            AuthCompletionDelegate.OnAuthenticationRefreshed();
        }

        /// <summary>
        /// The error is passed on unchanged, so the delegate sees the exception the derived class
        /// raised.
        /// </summary>
        protected virtual void OnAuthenticationError(Exception error)
        {
            AuthCompletionDelegate.OnAuthenticationError(error);
        }

        /// <summary>
        /// Reports a failed sign-in that has no exception of its own.
        /// </summary>
        protected void OnAuthenticationError()
        {
            OnAuthenticationError(new CloudStorageAuthException("Could not Authenticate"));
        }

        protected virtual void OnAuthenticationCancelled()
        {
            AuthCompletionDelegate.OnAuthenticationCancelled();
        }
    }
}
