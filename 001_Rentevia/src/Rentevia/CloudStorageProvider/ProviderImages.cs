using System.Drawing;
using Fenvivia.Common.Logging;

namespace RenteVia.CloudStorageProvider
{
    /// <summary>
    /// The providers' icons. The image resources are not part of the project here: each is a
    /// blank placeholder.
    /// </summary>
    internal static class ProviderImages
    {
        private static Image Blank() => new Bitmap(32, 32);

        public static Image Box() => Blank();

        public static Image Dropbox() => Blank();

        public static Image GoogleDrive() => Blank();

        public static Image SkyDrive() => Blank();

        public static Image SugarSync() => Blank();

        public static Image TelekomCloud() => Blank();

        public static Image Wuala() => Blank();
    }

    /// <summary>
    /// The names of the files that mark an encrypted folder. Like the provider code's other
    /// strings they are hidden, and the project here has no text for them.
    /// </summary>
    internal static class RenteViaFiles
    {
        public static readonly string MarkerFileName = string.Empty;

        public static readonly string AlternateMarkerFileName = string.Empty;
    }

    internal static class Logger
    {
        public static void Error(string message)
        {
            Log.ProviderDetection.Error(message);
        }
    }
}
