/*
 * Analytics event named "mount" that carries no extra data.
 */
using Fenvivia.Common.Analytics.Base;

namespace Rentevia.Desktop.Analytics
{
    public class MountActivity : ActivityData
    {
        public override string Name
        {
            get { return "mount"; }
        }
    }
}
