/*
 * Key server error that carries no state and keeps KeyServerException's own Message.
 */
namespace Rentevia.Core
{
    public class AdhocGroupAlreadyExistsException : KeyServerException
    {
        public AdhocGroupAlreadyExistsException()
        {
        }
    }
}
