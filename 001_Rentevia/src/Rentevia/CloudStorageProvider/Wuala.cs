/*
 * Provider with the same shape as the other non-detecting providers: one name used for both
 * registry matching and display, an icon and website, and no folder detection.
 */
#region Usings

using System.Drawing;
using System.Resources;

#endregion

namespace RenteVia.CloudStorageProvider
{
    class Wuala : ICloudStorageProvider
    {
        public override string[] ApplicationNames
        {
            get { return new[] { StringTable.Get(458369820) }; }
        }

        public override string DisplayName
        {
            get { return StringTable.Get(458369820); }
        }

        public override bool IsFolderDetectable
        {
            get { return false; }
        }

        public override Image Icon
        {
            get { return ProviderImages.Wuala(); }
        }

        public override string Website
        {
            get { return StringTable.Get(458369800); }
        }

        protected override string DefaultFolderName
        {
            get { return string.Empty; }
        }

        protected override string DetectFolder()
        {
            // No folder is ever detected, so GetFolder gives empty or null.
            return null;
        }
    }
}
