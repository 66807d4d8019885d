/*
 * Three reset scopes: session, user, or a full reset.
 */
namespace Rentevia.Core
{
    public enum ResetType
    {
        ResetSession,
        ResetUser,
        Reset
    }
}
