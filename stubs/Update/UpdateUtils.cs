// Stand-in for the update check of the desktop program. The update feed is an outside service
// whose address and answer format are not in the code, so this check reports no update (null).
using System.Threading.Tasks;

namespace Fenvivia.Common.Helpers
{
    /// <summary>
    /// What the update feed reports about a newer version.
    /// </summary>
    public class UpdateInfo
    {
    }

    public static class UpdateUtils
    {
        /// <summary>
        /// The newer version to install, or null when no update is required.
        /// </summary>
        public static Task<UpdateInfo> UpdateRequired(bool userInitiated)
        {
            return Task.FromResult<UpdateInfo>(null);
        }
    }
}
