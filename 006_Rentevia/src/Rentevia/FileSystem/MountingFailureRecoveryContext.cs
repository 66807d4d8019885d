/*
 * Holds a single settable ShouldRetry flag for mount failure handling.
 */
namespace Rentevia.FileSystem
{
    public class MountingFailureRecoveryContext
    {
        public bool ShouldRetry
        {
            get;
            set;
        }
    }
}
