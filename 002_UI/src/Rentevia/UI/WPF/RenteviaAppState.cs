/*
 * Names five application states, from pre-initialization through signing in to protected.
 */
namespace Rentevia.UI.WPF
{
    public enum RenteviaAppState
    {
        PreInit,
        Initialized,
        UserAvailable,
        SigningIn,
        Protected
    }
}
