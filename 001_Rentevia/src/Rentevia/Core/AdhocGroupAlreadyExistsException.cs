/*
 * Key server exception that adds no members; its behaviour comes entirely from KeyServerException.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core
{
    public class AdhocGroupAlreadyExistsException : KeyServerException
    {
    }
}
