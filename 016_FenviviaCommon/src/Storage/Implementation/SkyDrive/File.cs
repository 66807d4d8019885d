/*
 * Represents one listed item as Newtonsoft.Json reads it. Each property is bound to a snake_case
 * key such as "parent_id" or "comments_count" and only stores or returns its field, with no checks
 * or conversions. Nested objects go into From, SharedWith, Location and an Image array, so one
 * instance can carry basic item data and optional media metadata together. GetListResponse holds
 * an array of these. Keys the JSON does not send leave reference and Nullable members null, and
 * plain value members at zero or false.
 */
using System;
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    public class File
    {
        private string id;

        private From from;

        private string name;

        private string description;

        private string parentId;

        private long size;

        private string uploadLocation;

        private int commentsCount;

        private bool commentsEnabled;

        private bool isEmbeddable;

        private int count;

        private string link;

        private string type;

        private SharedWith sharedWith;

        private string createdTime;

        private string updatedTime;

        private string clientUpdatedTime;

        private string source;

        private string title;

        private string artist;

        private object album;

        private object albumArtist;

        private object genre;

        private Nullable<int> duration;

        private string picture;

        private Nullable<int> tagsCount;

        private Nullable<bool> tagsEnabled;

        private Image[] images;

        private string whenTaken;

        private Nullable<int> height;

        private Nullable<int> width;

        private Location location;

        private string cameraMake;

        private string cameraModel;

        private Nullable<double> focalRatio;

        private Nullable<double> focalLength;

        private Nullable<int> exposureNumerator;

        private Nullable<int> exposureDenominator;

        [JsonProperty("id")]
        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Null when the JSON has no "from" object; otherwise it is a From whose Name and Id come
        /// from the nested keys.
        /// </summary>
        [JsonProperty("from")]
        public From From
        {
            get
            {
                return this.from;
            }
            set
            {
                this.from = value;
            }
        }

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

        [JsonProperty("description")]
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// The underscore key differs from the property name, so only the attribute text links the
        /// two; if that text is changed, the value silently stays null.
        /// </summary>
        [JsonProperty("parent_id")]
        public string ParentId
        {
            get
            {
                return this.parentId;
            }
            set
            {
                this.parentId = value;
            }
        }

        /// <summary>
        /// Typed long, so a value above int's limit of 2,147,483,647, for example 3000000000, still
        /// deserializes. An absent key leaves 0, and because long is not nullable, a JSON null here
        /// makes Newtonsoft.Json throw instead of storing 0.
        /// </summary>
        [JsonProperty("size")]
        public long Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }

        [JsonProperty("upload_location")]
        public string UploadLocation
        {
            get
            {
                return this.uploadLocation;
            }
            set
            {
                this.uploadLocation = value;
            }
        }

        /// <summary>
        /// Like Count and the two bool flags below, this is a plain value type. A missing key gives
        /// 0 or false, so a zero here cannot be told apart from a key that was never sent.
        /// </summary>
        [JsonProperty("comments_count")]
        public int CommentsCount
        {
            get
            {
                return this.commentsCount;
            }
            set
            {
                this.commentsCount = value;
            }
        }

        [JsonProperty("comments_enabled")]
        public bool CommentsEnabled
        {
            get
            {
                return this.commentsEnabled;
            }
            set
            {
                this.commentsEnabled = value;
            }
        }

        [JsonProperty("is_embeddable")]
        public bool IsEmbeddable
        {
            get
            {
                return this.isEmbeddable;
            }
            set
            {
                this.isEmbeddable = value;
            }
        }

        [JsonProperty("count")]
        public int Count
        {
            get
            {
                return this.count;
            }
            set
            {
                this.count = value;
            }
        }

        [JsonProperty("link")]
        public string Link
        {
            get
            {
                return this.link;
            }
            set
            {
                this.link = value;
            }
        }

        [JsonProperty("type")]
        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// Null when "shared_with" is absent; otherwise its Access string comes from the nested
        /// object.
        /// </summary>
        [JsonProperty("shared_with")]
        public SharedWith SharedWith
        {
            get
            {
                return this.sharedWith;
            }
            set
            {
                this.sharedWith = value;
            }
        }

        /// <summary>
        /// The three time values stay raw strings and nothing in this class parses them. Callers
        /// must parse them before comparing, and plain string ordering is only correct when all
        /// share one fixed format.
        /// </summary>
        [JsonProperty("created_time")]
        public string CreatedTime
        {
            get
            {
                return this.createdTime;
            }
            set
            {
                this.createdTime = value;
            }
        }

        [JsonProperty("updated_time")]
        public string UpdatedTime
        {
            get
            {
                return this.updatedTime;
            }
            set
            {
                this.updatedTime = value;
            }
        }

        [JsonProperty("client_updated_time")]
        public string ClientUpdatedTime
        {
            get
            {
                return this.clientUpdatedTime;
            }
            set
            {
                this.clientUpdatedTime = value;
            }
        }

        [JsonProperty("source")]
        public string Source
        {
            get
            {
                return this.source;
            }
            set
            {
                this.source = value;
            }
        }

        [JsonProperty("title")]
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        [JsonProperty("artist")]
        public string Artist
        {
            get
            {
                return this.artist;
            }
            set
            {
                this.artist = value;
            }
        }

        /// <summary>
        /// Typed object, as are AlbumArtist and Genre. Newtonsoft.Json stores a JSON string as
        /// string, a number as long or double, and a nested object or array as JObject or JArray,
        /// so callers must test the runtime type before casting.
        /// </summary>
        [JsonProperty("album")]
        public object Album
        {
            get
            {
                return this.album;
            }
            set
            {
                this.album = value;
            }
        }

        [JsonProperty("album_artist")]
        public object AlbumArtist
        {
            get
            {
                return this.albumArtist;
            }
            set
            {
                this.albumArtist = value;
            }
        }

        [JsonProperty("genre")]
        public object Genre
        {
            get
            {
                return this.genre;
            }
            set
            {
                this.genre = value;
            }
        }

        /// <summary>
        /// Nullable like the media fields below, so null means the key was missing or held JSON
        /// null, which is distinct from a real 0.
        /// </summary>
        [JsonProperty("duration")]
        public Nullable<int> Duration
        {
            get
            {
                return this.duration;
            }
            set
            {
                this.duration = value;
            }
        }

        [JsonProperty("picture")]
        public string Picture
        {
            get
            {
                return this.picture;
            }
            set
            {
                this.picture = value;
            }
        }

        [JsonProperty("tags_count")]
        public Nullable<int> TagsCount
        {
            get
            {
                return this.tagsCount;
            }
            set
            {
                this.tagsCount = value;
            }
        }

        [JsonProperty("tags_enabled")]
        public Nullable<bool> TagsEnabled
        {
            get
            {
                return this.tagsEnabled;
            }
            set
            {
                this.tagsEnabled = value;
            }
        }

        /// <summary>
        /// Null when "images" is absent and an empty array when the JSON sends [], so check both
        /// before indexing.
        /// </summary>
        [JsonProperty("images")]
        public Image[] Images
        {
            get
            {
                return this.images;
            }
            set
            {
                this.images = value;
            }
        }

        [JsonProperty("when_taken")]
        public string WhenTaken
        {
            get
            {
                return this.whenTaken;
            }
            set
            {
                this.whenTaken = value;
            }
        }

        /// <summary>
        /// Height and Width are optional independently of each other. Code deriving a ratio from
        /// them, for example 4000 wide by 3000 high giving 4:3, must check both for null and Height
        /// for zero first.
        /// </summary>
        [JsonProperty("height")]
        public Nullable<int> Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }

        [JsonProperty("width")]
        public Nullable<int> Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }

        /// <summary>
        /// Null when the JSON has no location. A present object with a missing coordinate still
        /// yields 0 for that coordinate, because Location uses plain doubles.
        /// </summary>
        [JsonProperty("location")]
        public Location Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
            }
        }

        [JsonProperty("camera_make")]
        public string CameraMake
        {
            get
            {
                return this.cameraMake;
            }
            set
            {
                this.cameraMake = value;
            }
        }

        [JsonProperty("camera_model")]
        public string CameraModel
        {
            get
            {
                return this.cameraModel;
            }
            set
            {
                this.cameraModel = value;
            }
        }

        [JsonProperty("focal_ratio")]
        public Nullable<double> FocalRatio
        {
            get
            {
                return this.focalRatio;
            }
            set
            {
                this.focalRatio = value;
            }
        }

        [JsonProperty("focal_length")]
        public Nullable<double> FocalLength
        {
            get
            {
                return this.focalLength;
            }
            set
            {
                this.focalLength = value;
            }
        }

        /// <summary>
        /// Numerator and denominator arrive as separate optional integers and are never combined
        /// here. For example, 1 and 250 stay two values, and a caller forming 1/250 must handle a
        /// null or zero denominator.
        /// </summary>
        [JsonProperty("exposure_numerator")]
        public Nullable<int> ExposureNumerator
        {
            get
            {
                return this.exposureNumerator;
            }
            set
            {
                this.exposureNumerator = value;
            }
        }

        [JsonProperty("exposure_denominator")]
        public Nullable<int> ExposureDenominator
        {
            get
            {
                return this.exposureDenominator;
            }
            set
            {
                this.exposureDenominator = value;
            }
        }

    }

}
