/*
 * Holds one entry of File.Images, filling height, width, source and type from keys of the same
 * names. Height and Width are plain ints, so a missing key gives 0 and a JSON null fails
 * deserialization. Source and Type are strings that stay null when absent.
 */
using System;
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    public class Image
    {
        private int height;

        private int width;

        private string source;

        private string type;

        [JsonProperty("height")]
        public int Height{
              get{
                return  this.height;
              }
              set{
              this.height = value;
              }
            }

        [JsonProperty("width")]
        public int Width{
              get{
                return  this.width;
              }
              set{
              this.width = value;
              }
            }

        [JsonProperty("source")]
        public string Source{
              get{
                return  this.source;
              }
              set{
              this.source = value;
              }
            }

        [JsonProperty("type")]
        public string Type{
              get{
                return  this.type;
              }
              set{
              this.type = value;
              }
            }
    }
}
