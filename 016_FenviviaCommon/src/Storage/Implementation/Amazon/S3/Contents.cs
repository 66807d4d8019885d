namespace Fenvivia.Common.Storage.Implementation.Amazon.S3
{
    /// <summary>
    /// Entries of a bucket listing; their fields are not read.
    /// </summary>
    public class Contents
    {
    }

    public class CommonPrefixes
    {
    }
}
