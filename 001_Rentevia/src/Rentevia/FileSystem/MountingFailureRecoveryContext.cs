/*
 * Carries one settable boolean, ShouldRetry, which defaults to false.
 */
namespace Rentevia.FileSystem
{
    public class MountingFailureRecoveryContext 
    {
        public MountingFailureRecoveryContext()
        {
        }

        public bool ShouldRetry { get; set; }
    }
}
