/*
 * Declares a parameterless exception type derived from CoreException that adds no members.
 */
namespace Rentevia.Core
{
    public class CreateLocalAccountException : CoreException
    {
        public CreateLocalAccountException()
        {
        }
    }
}
