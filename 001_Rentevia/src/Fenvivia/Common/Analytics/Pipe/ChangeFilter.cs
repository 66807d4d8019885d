using System.Collections.Generic;
using Fenvivia.Common.Analytics.Pipe.Base;
using Newtonsoft.Json;

namespace Fenvivia.Common.Analytics.Pipe
{
    /// <summary>
    /// This receiver filters Activity - if the ActivityData equals the last activity sent the Activity is discarded. 
    /// This removes the burden of reimplementing this type of filter in each analytics implementation.
    /// </summary>
    public class ChangeFilter : AbstractMiddleWare<Activity, Activity>
    {
        /// <summary>
        /// Last serialized payload seen for each activity name.
        /// </summary>
        private readonly Dictionary<string, string> _lastActivity;

        public ChangeFilter(IReceiver<Activity> nextReceiver) : base(nextReceiver)
        {
            _lastActivity = new Dictionary<string, string>();
        }

        public override void Receive(Activity value)
        {
            // Activities without SendOnlyChanged always pass and do not update the stored payload.
            if (value.SendOnlyChanged && IsDuplicate(value))
                return;

            Forward(value);
        }

        private bool IsDuplicate(Activity a)
        {
            var activityType = a.Name;
            // Compared as JSON text, so property order and formatting count toward equality.
            var json = JsonConvert.SerializeObject(a.ActivityData);
            if (_lastActivity.TryGetValue(activityType, out var lastActivityJson) &&
                string.Equals(json, lastActivityJson))
                return true;

            _lastActivity[activityType] = json;
            return false;
        }
    }
}
