/*
 * Enumerates the selectable MAC modes; None, listed first, is the default value.
 */
namespace Fenvivia.Common.Cryptography
{
    public enum MacMode
    {
        None,
        Mac16,
        Mac32,
        Mac48,
        Mac64,
        Mac256
    }
}
