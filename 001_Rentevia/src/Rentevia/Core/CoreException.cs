
/*
 * Abstract base that groups the core layer's detailed exception types.
 */
namespace Rentevia.Core
{
  public abstract class CoreException : SecDetailedException
  {
    protected CoreException() : base()
    {
    }
  }
}
