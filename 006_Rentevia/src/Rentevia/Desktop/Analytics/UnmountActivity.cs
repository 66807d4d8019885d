/*
 * Analytics event named "unmount", with no fields beyond its name.
 */
using Fenvivia.Common.Analytics.Base;

namespace Rentevia.Desktop.Analytics
{
    public class UnmountActivity : ActivityData
    {
        public override string Name
        {
            get { return "unmount"; }
        }
    }
}
