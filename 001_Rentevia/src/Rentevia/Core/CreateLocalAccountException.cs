/*
 * Has no data or message of its own; the exception type alone identifies it.
 */
namespace Rentevia.Core
{
  public class CreateLocalAccountException : CoreException
  {
    public CreateLocalAccountException() : base()
    {
    }
  }
}
