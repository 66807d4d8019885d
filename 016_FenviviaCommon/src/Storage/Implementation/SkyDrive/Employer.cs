/*
 * Holds one employer entry; Newtonsoft.Json fills Name from the "name" key and leaves it null when
 * the key is absent.
 */
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    public class Employer
    {
        private string name;

        [JsonProperty("name")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
    }
}
