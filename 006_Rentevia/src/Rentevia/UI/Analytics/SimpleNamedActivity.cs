/*
 * Analytics activity whose Name is simply the string given at construction and is fixed for the
 * object's life.
 */
using System.Diagnostics;
using Fenvivia.Common.Analytics.Base;

namespace Rentevia.UI.Analytics
{
    public class SimpleNamedActivity : ActivityData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _activityName;

        public SimpleNamedActivity(string activityName)
        {
            _activityName = activityName;
        }

        public override string Name => _activityName;
    }
}
