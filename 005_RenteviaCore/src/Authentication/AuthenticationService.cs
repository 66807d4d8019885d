/*
 * Publishes authentication requests, results and errors as three independent streams: callers push
 * values in through the Report overloads, and subscribers read them from the Request, Result and
 * Error properties. Each stream is a Subject passed through Log and then Replay(1), and it is
 * connected during construction. As a result, each stream keeps its latest value and hands it to
 * anyone who subscribes later.
 */
using System;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Rentevia.Core.Rx;
using Fenvivia.Common.Logging;
using static Rentevia.Resources;

namespace Rentevia.Core.Authentication
{
    public class AuthenticationService
    {
        /// <summary>
        /// Each observer field holds the Subject that feeds the matching observable field below.
        /// The constructor casts it back to Subject, so it must stay a Subject.
        /// </summary>
        private readonly IObserver<AuthenticationRequest> _authenticationRequestObserver;
        private readonly IObserver<AuthenticationResult> _authenticationResultObserver;
        private readonly IObserver<AuthenticationError> _authenticationErrorObserver;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IObservable<AuthenticationRequest> _authenticationRequestObservable;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IObservable<AuthenticationResult> _authenticationResultObservable;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IObservable<AuthenticationError> _authenticationErrorObservable;

        public AuthenticationService()
        {
            _authenticationRequestObserver = new Subject<AuthenticationRequest>();
			// Replay(1) keeps only the most recent item. For example, after Report(a) and then
			// Report(b), a new subscriber gets only b, followed by any later items.
			_authenticationRequestObservable = ((Subject<AuthenticationRequest>)_authenticationRequestObserver).Log(AuthenticationService_Log_AuthenticationService__Creating_an_Request_Pattern).Replay(1);
			((IConnectableObservable<AuthenticationRequest>)_authenticationRequestObservable).Connect();

			_authenticationResultObserver = new Subject<AuthenticationResult>();
			_authenticationResultObservable = ((Subject<AuthenticationResult>)_authenticationResultObserver).Log(AuthenticationService_Log_AuthenticationService__Creating_an_Result_Pattern).Replay(1);
			((IConnectableObservable<AuthenticationResult>)_authenticationResultObservable).Connect();

			_authenticationErrorObserver = new Subject<AuthenticationError>();
			_authenticationErrorObservable = ((Subject<AuthenticationError>)_authenticationErrorObserver).Log(AuthenticationService_Log_AuthenticationService__Creating_an_Error_Pattern).Replay(1);
			((IConnectableObservable<AuthenticationError>)_authenticationErrorObservable).Connect();
        }

        /// <summary>
        /// Nothing in this class completes or faults any stream, so subscriptions stay open for as
        /// long as the service is used.
        /// </summary>
        public void Report(AuthenticationRequest request)
        {
			_authenticationRequestObserver.OnNext(request);
		}

        public void Report(AuthenticationResult result)
        {
			_authenticationResultObserver.OnNext(result);
		}

        public void Report(AuthenticationError error)
        {
			_authenticationErrorObserver.OnNext(error);
		}

        /// <summary>
        /// Returns the same connected stream on every read. Subscribing does not reconnect and
        /// replays at most the last item.
        /// </summary>
        public IObservable<AuthenticationRequest> Request
        {
            get { return _authenticationRequestObservable; }
        }

        public IObservable<AuthenticationResult> Result
        {
            get { return _authenticationResultObservable; }
        }

        public IObservable<AuthenticationError> Error
        {
            get { return _authenticationErrorObservable; }
        }
    }
}
