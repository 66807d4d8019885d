/*
 * Declares the contract for credential sources. SignInManager asks a source for credentials
 * through a completion handler and reports when sign-in ends.
 */
using System;
using System.Threading;
using Rentevia.Core.Domain;

namespace Rentevia.UI.WPF
{
    public interface ISignInProvider
    {
        bool OneTimeProvider { get; }

        void OnSignInComplete(bool cancelled);

        void OnRequireSignIn(string email, bool passphraseStored, string localKeyFilePath, Exception exception, Action<UserCredentials, CancellationToken> completionHandler);

        CancellationTokenSource CancellationTokenSource { get; }
    }
}
