/*
 * Receives the outcome of an authentication attempt through four callbacks; only the error
 * callback carries data, as an Exception.
 */
using System;

namespace Fenvivia.Common.Storage
{
    public interface IStorageAuthCompletionDelegate
    {
        void OnAuthenticationSuccess();

        void OnAuthenticationRefreshed();

        void OnAuthenticationCancelled();

        void OnAuthenticationError(Exception error);
    }
}
