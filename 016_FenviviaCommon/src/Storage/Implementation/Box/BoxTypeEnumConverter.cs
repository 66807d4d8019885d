using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Fenvivia.Common.Storage.Implementation.Box
{
    /// <summary>
    /// Reads and writes BoxType as the service's lower-case "type" string, e.g. "folder".
    /// </summary>
    public class BoxTypeEnumConverter : StringEnumConverter
    {
        public BoxTypeEnumConverter()
        {
            NamingStrategy = new CamelCaseNamingStrategy();
            AllowIntegerValues = false;
        }
    }

    /// <summary>
    /// The JSON objects a BoxObject refers to; their fields are not read.
    /// </summary>
    public class ItemCollection
    {
    }

    public class User
    {
    }

    public class SharedLink
    {
    }

    public class FolderUploadEmail
    {
    }
}
