/*
 * Event data pairing a new AuthDetails with a PersistAuth flag, both set once in the constructor
 * because the setters are private.
 */
using System;

namespace Rentevia.KeyServer.Api
{
    public class AuthDetailsEventArgs : EventArgs
    {
        public AuthDetailsEventArgs(AuthDetails newDetails, bool persistAuth)
        {
            NewDetails = newDetails;
            PersistAuth = persistAuth;
        }
        public AuthDetails NewDetails { get; private set; }
        public bool PersistAuth { get; private set; }
    }
}
