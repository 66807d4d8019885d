/*
 * Provider listed for its name, icon and website only: folder detection is off and DetectFolder
 * returns null, so GetFolder never produces a folder for it.
 */
using System.Drawing;

#region Usings

using Alphaleonis.Win32.Filesystem;
using System.Resources;

#endregion

namespace RenteVia.CloudStorageProvider
{
    class TelekomCloud : ICloudStorageProvider
    {


        public override string[] ApplicationNames
        {
            get { return new[] { StringTable.Get(458367067) }; }
        }

        public override string DisplayName
        {
            get { return StringTable.Get(458367032); }
        }

        public override bool IsFolderDetectable
        {
            get { return false; }
        }

        public override Image Icon
        {
            get { return ProviderImages.TelekomCloud(); }
        }

        public override string Website
        {
            get { return StringTable.Get(458366994); }
        }

        protected override string DefaultFolderName
        {
            get { return string.Empty; }
        }

        protected override string DetectFolder()
        {
            // GetFolder then yields empty or null, so RenteViaFolders must not be read for this
            // provider.
            return null;
        }
    }
}
