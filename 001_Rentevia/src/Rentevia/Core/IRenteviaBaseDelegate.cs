/*
 * Extends the core delegate with a callback for sharing a public link and a check on account
 * linking for each authenticator.
 */
using Rentevia.Core.Shareable;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.Core
{
    public interface IRenteviaBaseDelegate : IRenteviaCoreDelegate
    {
        void OnSharePublicLink(ShareableData shareableData, string authCode);
        bool IsAccountLinkingAllowed(AuthenticatorType storageType);
    }
}
