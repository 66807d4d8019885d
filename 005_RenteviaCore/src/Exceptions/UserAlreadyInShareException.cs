/*
 * Exception whose message is the conflicting user's Email; a null user throws
 * NullReferenceException.
 */
using System;

using Rentevia.Core.IUserManagment;

namespace Rentevia.Core.Exceptions
{
    public class UserAlreadyInShareException : Exception
    {
        public UserAlreadyInShareException(IUser user)
            : base(user.Email)
        {

        }
    }
}
