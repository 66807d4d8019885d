/*
 * Base for activity payloads; each subclass supplies a Name, which is kept out of JSON output.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Analytics.Base
{
    public abstract class ActivityData
    {
        [JsonIgnore]
        public abstract string Name { get; }
    }
}
