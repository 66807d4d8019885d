// Stand-in for the in-app news check of the desktop program. The news feed is an outside service
// whose address and answer format are not in the code, so this check reports no news.
using System.Threading.Tasks;

namespace Fenvivia.Common.Helpers
{
    public class InAppNewsUtils
    {
        /// <summary>
        /// The page of the news to show; set only when news is to be shown.
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// Whether the given user has news to see.
        /// </summary>
        public Task<bool> ShowInAppNewsRequired(object user)
        {
            return Task.FromResult(false);
        }
    }
}
