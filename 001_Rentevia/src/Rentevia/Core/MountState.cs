/*
 * Two settled states, Mounted and Unmounted, plus a transition state toward each.
 */
namespace Rentevia.Core
{
    public enum MountState
    {
        Mounted,
        Mounting,
        Unmounted,
        Unmounting
    }
}
