/*
 * Names five application states: PreInit, Initialized, UserAvailable, SigningIn and Protected.
 */
namespace Rentevia.UI.WPF
{
    public enum RenteviaAppState
    {
        PreInit,
        Initialized,
        UserAvailable,
        SigningIn,
        Protected,
    }
}
