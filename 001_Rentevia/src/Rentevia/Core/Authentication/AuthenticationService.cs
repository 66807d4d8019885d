using Rentevia.Core.Rx;
using Fenvivia.Common.Logging;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents the service which relays authentication requests, results and errors
    /// between the UI and the core.
    /// </summary>
    public class AuthenticationService
    {
        /// <summary>
        /// Write-only sides of the subjects; Report pushes through these, while subscribers read
        /// the replayed observables below.
        /// </summary>
        private readonly IObserver<AuthenticationRequest> requests;
        private readonly IObserver<AuthenticationResult> results;
        private readonly IObserver<AuthenticationError> errors;

        /// <summary>
        /// The requests for authentication and subscriptions to cancellation.
        /// Typically used by UI.
        /// On subscription, the last request is returned or none if there was none before.
        /// </summary>
        private readonly IObservable<AuthenticationRequest> request;

        /// <summary>
        /// The results of the authentication.
        /// Typically used by backend or core.
        /// On subscription, the last result is returned or none if there was none before.
        /// </summary>
        private readonly IObservable<AuthenticationResult> result;

        /// <summary>
        /// The authentication process can fail, therefore this contains all authentication errors.
        /// Typically used by UI.
        /// On subscription, the last errors is returned or none if there was none before.
        /// </summary>
        private readonly IObservable<AuthenticationError> error;

        /// <summary>
        /// Initializes an authentication service instance.
        /// </summary>
        public AuthenticationService()
        {
            // Each stream is replayed and connected at once, so items reported before anyone
            // subscribes are still kept; the Log step runs once per item, not once per subscriber.
            var request = new Subject<AuthenticationRequest>();
            // Replay(1) keeps only the latest item: reporting a request then a second one means a
            // new subscriber sees only the second.
            this.request = request.Log("request").Replay(1);
            this.requests = request;
            ((IConnectableObservable<AuthenticationRequest>)Request).Connect();

            var result = new Subject<AuthenticationResult>();
            this.result = result.Log("result").Replay(1);
            this.results = result;
            ((IConnectableObservable<AuthenticationResult>)Result).Connect();

            // The error stream is replayed too, so a subscriber arriving later still receives the
            // last failure even after a newer request was reported.
            var error = new Subject<AuthenticationError>();
            this.error = error.Log("error").Replay(1);
            this.errors = error;
            ((IConnectableObservable<AuthenticationError>)Error).Connect();
        }

        /// <summary>
        /// Reports a new authentication request.
        /// On subsribe on the <see cref="Request"/> observer, this request will be returned.
        /// </summary>
        /// <param name="request">The authentication request.</param>
        public void Report(AuthenticationRequest request)
        {
            // Items pass through unchecked; a null request is replayed to later subscribers like
            // any other item.
            requests.OnNext(request);
        }

        /// <summary>
        /// Reports a new authentication result.
        /// On subsribe on the <see cref="Result"/> observer, this result will be returned.
        /// </summary>
        /// <param name="result">The authentication result.</param>
        public void Report(AuthenticationResult result)
        {
            // Results travel on a separate stream from requests, so a result never replaces the
            // latest request in the replay.
            results.OnNext(result);
        }

        /// <summary>
        /// Reports a new authentication error.
        /// On subsribe on the <see cref="Error"/> observer, this error will be returned.
        /// </summary>
        /// <param name="error">The authentication error.</param>
        public void Report(AuthenticationError error)
        {
            errors.OnNext(error);
        }

        /// <summary>
        /// The requests for authentication.
        /// Typically used by UI.
        /// On subscription, the last <see cref="AuthenticationRequest"/> instance is returned or none if there was none before.
        /// </summary>
        public IObservable<AuthenticationRequest> Request => request;

        /// <summary>
        /// The results of the authentication.
        /// Typically used by backend or core.
        /// On subscription, the last <see cref="AuthenticationResult"/> instance is returned or none if there was none before.
        /// </summary>
        public IObservable<AuthenticationResult> Result => result;

        /// <summary>
        /// The authentication process can fail, therefore this contains all authentication errors.
        /// Typically used by UI.
        /// On subscription, the last <see cref="AuthenticationError"/> instance is returned or none if there was none before.
        /// </summary>
        public IObservable<AuthenticationError> Error => error;
    }
}
