using Newtonsoft.Json;

namespace Fenvivia.Common.Analytics.Base
{
    /// <summary>
    /// Name is excluded from JSON, so it never reaches the server payload.
    /// </summary>
    public abstract class ActivityData
    {
        /// <summary>
        /// Name to identify a activity of the given type.
        /// </summary>
        [JsonIgnore]
        public abstract string Name { get; }
    }
}
