using System;

namespace Fenvivia.Common.Storage.Exceptions
{
    /// <summary>
    /// Signals that the sign-in could not be renewed.
    /// </summary>
    public class RefreshingAuthenticatorFailedException : Exception
    {
    }
}
