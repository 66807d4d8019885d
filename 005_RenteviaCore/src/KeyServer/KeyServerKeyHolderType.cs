/*
 * Tells key server key holders apart: Group (default value) or User.
 */
namespace Rentevia.Core.KeyServer
{
    public enum KeyServerKeyHolderType
    {
        Group,
        User
    }
}
