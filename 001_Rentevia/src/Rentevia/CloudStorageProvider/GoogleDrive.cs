/*
 * Finds the sync folder by copying a file under local application data to a temporary file and
 * scanning its UTF-8 text for a marker. The path is the text after the marker up to control
 * character 24, or failing that up to character 30, and is kept only if that directory exists.
 */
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
    class GoogleDrive : ICloudStorageProvider
    {
        public override string[] ApplicationNames
        {
            get { return new[] { StringTable.Get(458367454) }; }
        }

        public override string DisplayName
        {
            get { return StringTable.Get(458367454); }
        }

        public override bool IsFolderDetectable
        {
            get { return true; }
        }

        public override Image Icon
        {
            get { return ProviderImages.GoogleDrive(); }
        }

        public override string Website
        {
            get { return StringTable.Get(458367425); }
        }

        protected override string DefaultFolderName
        {
            get { return StringTable.Get(458367454); }
        }

        protected override string DetectFolder()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                StringTable.Get(458367407));

            var dbFile = System.IO.Path.GetTempFileName();
            // Overwrite is needed because GetTempFileName has already created an empty file at
            // dbFile.
            File.Copy(path, dbFile, true);

            var bytes = File.ReadAllBytes(dbFile);

            var s = File.ReadAllText(dbFile, Encoding.UTF8);
            // The slice begins 29 characters past the marker's start; without a marker IndexOf
            // gives -1, so it begins at index 28.
            var c = s.Substring(s.IndexOf(StringTable.Get(458367361)) + 29);
            try
            {
                // A missing delimiter makes IndexOf return -1, so Substring throws and the next
                // attempt runs.
                var path1 = c.Substring(0, c.IndexOf(Char.ConvertFromUtf32(24)));
                if (!Directory.Exists(path1))
                    throw new Exception();

                return path1;
            }
            catch (Exception)
            {
                try
                {
                    var path2 = c.Substring(0, c.IndexOf(Char.ConvertFromUtf32(30)));
                    if (!Directory.Exists(path2))
                        throw new Exception();

                    return path2;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }
    }
}
