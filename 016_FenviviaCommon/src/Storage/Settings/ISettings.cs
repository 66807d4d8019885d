/*
 * Settings contract with a non-null Id and an Encrypted flag, both excluded from JSON
 * serialization.
 */
using Rentevia.Core.Annotations;
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Settings
{
    public interface ISettings : IResettable
    {
        [JsonIgnore, NotNull] string Id { get; }

        [JsonIgnore] bool Encrypted { get; }
    }
}
