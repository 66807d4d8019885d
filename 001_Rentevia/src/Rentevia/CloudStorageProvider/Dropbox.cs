#region Usings

using System;
using Alphaleonis.Win32.Filesystem;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;

#endregion

namespace RenteVia.CloudStorageProvider
{
    /// <summary>
    /// This is the Dropbox class.
    /// </summary>
    public class Dropbox : ICloudStorageProvider
    {

        public override string[] ApplicationNames
        {
            get { return new[] { StringTable.Get(458367591) }; }
        }

        public override string DisplayName
        {
            get { return StringTable.Get(458367591); }
        }

        public override bool IsFolderDetectable
        {
            get { return true; }
        }

        public override Image Icon
        {
            get { return ProviderImages.Dropbox(); }
        }

        public override string Website
        {
            get { return StringTable.Get(458367573); }
        }

        protected override string DefaultFolderName
        {
            get { return StringTable.Get(458367591); }
        }

        /// <summary>
        /// Line 1 of the settings file holds the folder path as Base64; the string is decoded as
        /// UTF-8, so non-ASCII path characters survive.
        /// </summary>
        protected override string DetectFolder()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.Get(458367539));
            // A missing file throws here, and a file with fewer than two lines throws on lines[1];
            // GetFolder turns both into null.
            var lines = File.ReadAllLines(path);

            var unicodeTextBytes = Convert.FromBase64String(lines[1]);
            var text = Encoding.UTF8.GetString(unicodeTextBytes);

            return text;
        }
    }
}
