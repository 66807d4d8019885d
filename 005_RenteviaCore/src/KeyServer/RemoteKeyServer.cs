/*
 * Carries out key-server operations for users, groups, memberships and organizations by calling
 * the authenticator's operator, and turns failures into the program's own exception types. Each
 * call wraps its operator call in a try block and passes errors to HandleExceptions, which
 * rethrows recognized transport, cancellation and API errors as specific exceptions; when it
 * returns, the caller throws a generic KeyServerException, and lookups rename a not-found result
 * to their own not-found type. User, group and membership writes then start TriggerRefreshUser, a
 * background fetch of the signed-in user. The public GetUser, RefreshUser and that fetch share one
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Core.KeyServer.Api;
using Rentevia.Core.KeyServer.Json;
using Rentevia.Core.Models;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.Logging;
using Log = Fenvivia.Common.Logging.Log;

namespace Rentevia.Core.KeyServer
{
    public class RemoteKeyServer : IKeyServer
    {
        #region Variables

        /// <summary>
        /// Serializes self-user reads: public GetUser, RefreshUser and the background fetch all
        /// hold it, so _triggeredUser is only read or written under it.
        /// </summary>
        private readonly object _getUserAccessLock;
        private readonly RenteviaAuthenticator _authenticator;

        /// <summary>
        /// The user that TriggerRefreshUser fetched and no RefreshUser has returned yet: its fetch
        /// takes in the server's new client state, so RefreshUser then finds nothing changed.
        /// </summary>
        private KeyServerUser _triggeredUser;

        #endregion

        #region Constructor

        public RemoteKeyServer(RenteviaAuthenticator authenticator)
        {
            _authenticator = authenticator;
            _getUserAccessLock = new object();
        }

        #endregion

        #region Methods

        public void Unlink(CancellationToken cancellationToken)
        {
            try
            {
                _authenticator.Unlink(cancellationToken);
            }
            catch (Exception httpEx)
            {
                this.HandleExceptions(httpEx);
                // Reached only when HandleExceptions returned, which happens for exception types
                // it does not recognize.
                throw new KeyServerException();
            }
        }

        /// <summary>
        /// Signs the user in with e-mail and password hash (the password grant); the authenticator
        /// then holds the user's tokens.
        /// </summary>
        public void SignIn(string email, string passwordHash, CancellationToken cancellationToken)
        {
            try
            {
                _authenticator.AuthenticatePassword(email, passwordHash, cancellationToken);
            }
            catch (Exception e)
            {
                this.HandleExceptions(e);
                throw new KeyServerException();
            }
        }

        #region User

        /// <summary>
        /// Signs the user up with its keys, then in with its password, and reads it back as the
        /// signed-in user.
        /// </summary>
        public KeyServerUser CreateUser(KeyServerUser ksUser, CancellationToken cancellationToken)
        {
            try
            {
                // Only the creation call is wrapped here; SignIn and GetUser below map their own
                // errors.
                _authenticator.Operator.CreateUser(ksUser, cancellationToken);
            }
            catch (Exception e)
            {
                this.HandleExceptions(e);
                throw new KeyServerException();
            }

            // Passes ksUser.Password as the hash argument, so the authenticator holds the new
            // user's tokens before the read below.
            SignIn(ksUser.Email, ksUser.Password, cancellationToken);
            // Does not prefer the cache, since the account was just created.
            return GetUser(false, cancellationToken);
        }

        /// <summary>
        /// Takes the shared lock so it cannot overlap RefreshUser or a background fetch, then reads
        /// the signed-in user through the Self ownership id.
        /// </summary>
        public KeyServerUser GetUser(bool preferCache, CancellationToken cancellationToken)
        {
            lock (_getUserAccessLock)
            {
                return GetUser(KeyServerObjectOwnership.Self, preferCache, cancellationToken);
            }
        }

        /// <summary>
        /// Not locked, so GetOrganization can call it per member id; a not-found API error becomes
        /// UserNotFoundException and other mapped errors pass through unchanged.
        /// </summary>
        private KeyServerUser GetUser(string id, bool preferCache, CancellationToken cancellationToken)
        {
            try
            {
                return _authenticator.Operator.GetUser(id, preferCache, cancellationToken);
            }
            catch (Exception e)
            {
                try
                {
                    this.HandleExceptions(e);
                }
                catch (ResourceNotFoundException)
                {
                    throw new UserNotFoundException();
                }
                throw new KeyServerException();
            }
        }

        public void UpdateUser(string id, KeyServerObject diffUser, CancellationToken cancellationToken)
        {
            try
            {
                _authenticator.Operator.UpdateUser(id, diffUser, cancellationToken);
            }
            catch (Exception e)
            {
                this.HandleExceptions(e);
                throw new KeyServerException();
            }

            // Starts only after a successful update and returns at once; the fetched user may be
            // handed out by a later RefreshUser.
            TriggerRefreshUser();
        }

        /// <summary>
        /// Example: after UpdateUser's background fetch stores user U and the operator reports no
        /// refresh needed, the first call returns U and the next returns null.
        /// </summary>
        public KeyServerUser RefreshUser(CancellationToken cancellationToken)
        {
            lock (_getUserAccessLock)
            {
                try
                {
                    // When no refresh is needed, returns the user a TriggerRefreshUser fetched
                    // meanwhile, else null, which callers must treat as "nothing changed".
                    var refreshRequired = _authenticator.Operator.IsRefreshUserRequired(cancellationToken);

                    if (!refreshRequired)
                    {
                        var triggeredUser = _triggeredUser;
                        _triggeredUser = null;
                        return triggeredUser;
                    }

                    // Checked only on the refresh path, so a cancelled token still gets the stored
                    // answer when no refresh is needed; the resulting OperationCanceledException
                    // is rethrown unchanged by HandleExceptions.
                    cancellationToken.ThrowIfCancellationRequested();
                }
                catch (Exception e)
                {
                    this.HandleExceptions(e);
                    throw new KeyServerException();
                }

                // get new keys from key server
                _triggeredUser = null;
                return GetUser(KeyServerObjectOwnership.Self, false, cancellationToken);
            }
        }

        /// <summary>
        /// Accepts either an id or an e-mail address; not found becomes KeyHolderNotFoundException.
        /// </summary>
        public KeyServerKeyHolder GetKeyHolder(string idOrEmail, CancellationToken cancellationToken)
        {
            try
            {
                return _authenticator.Operator.GetKeyHolder(idOrEmail, cancellationToken);
            }
            catch (Exception e)
            {
                try
                {
                    this.HandleExceptions(e);
                }
                catch (ResourceNotFoundException)
                {
                    throw new KeyHolderNotFoundException();
                }
                throw new KeyServerException();
            }
        }

        #endregion

        #region Group

        /// <summary>
        /// Not found becomes GroupNotFoundException; no user refresh follows a read.
        /// </summary>
        public KeyServerGroup GetGroup(string id, CancellationToken cancellationToken)
        {
            try
            {
                return this._authenticator.Operator.GetGroup(id, cancellationToken);
            }
            catch (Exception e)
            {
                try
                {
                    this.HandleExceptions(e);
                }
                catch (ResourceNotFoundException)
                {
                    throw new GroupNotFoundException();
                }
                throw new KeyServerException();
            }
        }

        public KeyServerGroup CreateGroup(KeyServerGroup ksGroup, CancellationToken cancellationToken)
        {
            KeyServerGroup result;
            try
            {
                // The result is kept so the refresh can start before it is returned; the refresh
                // begins only after creation succeeded.
                result = _authenticator.Operator.CreateGroup(ksGroup, cancellationToken);
            }
            catch (Exception e)
            {
                this.HandleExceptions(e);
                throw new KeyServerException();
            }

            TriggerRefreshUser();

            return result;
        }

        public void UpdateGroup(string id, KeyServerObject diffGroup, CancellationToken cancellationToken)
        {
            try
            {
                this._authenticator.Operator.UpdateGroup(id, diffGroup, cancellationToken);
            }
            catch (Exception e)
            {
                this.HandleExceptions(e);
                throw new KeyServerException();
            }

            TriggerRefreshUser();
        }

        public void DeleteGroup(string id, CancellationToken cancellationToken)
        {
            try
            {
                this._authenticator.Operator.DeleteGroup(id, cancellationToken);
            }
            catch (Exception e)
            {
                this.HandleExceptions(e);
                throw new KeyServerException();
            }

            TriggerRefreshUser();
        }

        #endregion

        #region GroupMembership

        /// <summary>
        /// Not found becomes GroupMembershipNotFoundException.
        /// </summary>
        public KeyServerMembership GetGroupMembership(string id, CancellationToken cancellationToken)
        {
            try
            {
                return this._authenticator.Operator.GetGroupMembership(id, cancellationToken);
            }
            catch (Exception e)
            {
                try
                {
                    this.HandleExceptions(e);
                }
                catch (ResourceNotFoundException)
                {
                    throw new GroupMembershipNotFoundException();
                }
                throw new KeyServerException();
            }
        }


        #endregion

        #region GroupMembership

        /// <summary>
        /// Like the other writes, a failed call throws before TriggerRefreshUser, so no refresh
        /// starts.
        /// </summary>
        public void UpdateGroupMembership(string id, KeyServerObject diffGroupMembership, CancellationToken cancellationToken)
        {
            try
            {
                this._authenticator.Operator.UpdateGroupMembership(id, diffGroupMembership, cancellationToken);
            }
            catch (Exception e)
            {
                this.HandleExceptions(e);
                throw new KeyServerException();
            }

            TriggerRefreshUser();
        }

        public void DeleteGroupMembership(string id, CancellationToken cancellationToken)
        {
            try
            {
                this._authenticator.Operator.DeleteGroupMembership(id, cancellationToken);
            }
            catch (Exception e)
            {
                this.HandleExceptions(e);
                throw new KeyServerException();
            }

            TriggerRefreshUser();
        }

        #endregion

        #region Organization

        public KeyServerOrganization GetOrganization(string id, CancellationToken cancellationToken)
        {
            try
            {
                // The operator's member list is replaced with full user records fetched one by
                // one; a member whose fetch fails is dropped, so the returned list can be shorter
                // than the server's.
                var org = _authenticator.Operator.GetOrganization(id, cancellationToken);

                // prefetch org members
                var users = new List<KeyServerUser>();
                foreach (var ksUser in org.Users)
                {
                    try
                    {
                        // Uses the unlocked lookup, so these reads do not wait on the self-user
                        // lock; a cancellation during a member fetch is swallowed here like any
                        // other failure.
                        users.Add(GetUser(ksUser.Id, false, cancellationToken));
                    }
                    catch (Exception)
                    {
                        // don't throw exception, just skip this user
                    }
                }
                org.Users = users;

                return org;
            }
            catch (Exception ex)
            {
                try
                {
                    this.HandleExceptions(ex);
                }
                catch (ResourceNotFoundException)
                {
                    throw new OrganizationNotFoundException();
                }
                throw new KeyServerException();
            }
        }

        /// <summary>
        /// Wraps the address in an invitation object; errors map like the other calls and no user
        /// refresh follows.
        /// </summary>
        public void Invite(string email, CancellationToken cancellationToken)
        {
            try
            {
                var invitation = new KeyServerInvitation(email);
                _authenticator.Operator.Invite(invitation, cancellationToken);
            }
            catch (Exception e)
            {
                this.HandleExceptions(e);
                throw new KeyServerException();
            }
        }

        /// <summary>
        /// The remote server takes no raw license: every call throws KeyServerException with the
        /// generic message.
        /// </summary>
        public void AddRawLicense(string rawLicense, CancellationToken cancellationToken)
        {
            throw new KeyServerException();
        }

        public string GetAuthorizationCode(CancellationToken cancellationToken)
        {
            try
            {
                return _authenticator.Operator.GetAuthorizationCode(cancellationToken);
            }
            catch (Exception e)
            {
                this.HandleExceptions(e);
                throw new KeyServerException();
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Either throws a more specific exception or returns; it returns for any type not tested
        /// below, and callers then throw the generic KeyServerException. Transport checks run
        /// before the API error codes.
        /// </summary>
        private void HandleExceptions(Exception exception)
        {
            // SSL and availability errors pass through unchanged.
            if (exception is InvalidSSLException)
            {
                throw exception;
            }

            if (exception is ServerNotAvailableException)
            {
                throw exception;
            }

            // Timeouts and unknown hosts are both reported as server unavailable.
            if (exception is TimeoutException)
            {
                throw new ServerNotAvailableException();
            }

            if (exception is UnknownHostException)
            {
                throw new ServerNotAvailableException();
            }

            // Other HTTP transport errors collapse into the generic exception.
            if (exception is HttpRequestException)
            {
                throw new KeyServerException();
            }

            // Cancellation is rethrown unchanged so callers can tell it apart from server errors.
            if (exception is OperationCanceledException)
            {
                throw exception;
            }

            SecApiException apiEx;
            if ((apiEx = exception as SecApiException) != null)
            {
                // invalid_grant splits on the description: the token-mismatch text gives
                // InvalidRefreshTokenException, any other text InvalidGrantException.
                if ("invalid_grant".Equals(apiEx.Error))
                {
                    if (apiEx.Description.Contains("The provided token does not match"))
                        throw new InvalidRefreshTokenException();

                    throw new InvalidGrantException();
                }

                if ("too_many_devices".Equals(apiEx.Error))
                {
                    // Keeps the error code and additional information for the device-limit
                    // exception.
                    throw new TooManyDevicesException(apiEx.Error, apiEx.AdditionalInformation);
                }

                if ("invalid_client".Equals(apiEx.Error))
                {
                    // An invalid_client description containing "expired" yields
                    // ExpiredClientIdException; unauthorized_client below always yields
                    // InvalidClientIdException.
                    if (apiEx.Description.Contains("expired"))
                        throw new ExpiredClientIdException();

                    throw new InvalidClientIdException();
                }

                if ("unauthorized_client".Equals(apiEx.Error))
                {
                    throw new InvalidClientIdException();
                }

                if ("pem_expired".Equals(apiEx.Error))
                {
                    throw new AccountExpiredException();
                }

                if ("account_locked".Equals(apiEx.Error))
                {
                    throw new AccountLockedException();
                }

                if ("account_disabled".Equals(apiEx.Error))
                {
                    throw new AccountDisabledException();
                }

                if ("account_not_verified".Equals(apiEx.Error))
                {
                    throw new AccountNotVerifiedException();
                }

                if ("already_exists".Equals(apiEx.Error))
                {
                    throw new AccountAlreadyExistsException();
                }

                // The lookup methods catch this and rename it to their own not-found types.
                if ("not_found".Equals(apiEx.Error))
                {
                    throw new ResourceNotFoundException();
                }

                if ("deprecated_key".Equals(apiEx.Error))
                {
                    throw new UsersKeyExpiredException();
                }

                if ("adhoc_exists".Equals(apiEx.Error))
                {
                    throw new AdhocGroupAlreadyExistsException();
                }

                // Tested before the status check, so a 503 carrying service_unavailable becomes
                // ServerNotAvailableException rather than MaintenanceException.
                if ("service_unavailable".Equals(apiEx.Error))
                {
                    throw new ServerNotAvailableException();
                }

                // 503 maintenance
                if (apiEx.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    throw new MaintenanceException();
                }

                // Any other API error keeps the server's description as message and the original
                // as inner exception, unlike the callers' generic message.
                throw new KeyServerException(apiEx.Description, apiEx);
            }
        }

        /// <summary>
        /// Fire and forget: errors are logged, not thrown, and the fetch has no cancellation token.
        /// It waits for the shared lock, so it stores its user only after a running GetUser or
        /// RefreshUser finishes; the lock GetUser takes again is re-entrant on the same thread.
        /// </summary>
        private void TriggerRefreshUser()
        {
            // run async without waiting
            Task.Factory.StartNew(() =>
            {
                try
                {
                    lock (_getUserAccessLock)
                    {
                        _triggeredUser = this.GetUser(false, default(CancellationToken));
                    }
                }
                catch (Exception e)
                {
                    Log.Core.Error(e);
                }
            });
        }

        #endregion

        #endregion
    }
}
