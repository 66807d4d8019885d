/*
 * Provider whose folder path is a string value stored under a current-user registry key;
 * installation is checked by the base class's registry scan against its single application name.
 */
#region Usings

using Alphaleonis.Win32.Filesystem;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;

#endregion

namespace RenteVia.CloudStorageProvider
{
    class SkyDrive : ICloudStorageProvider
    {
        public override string[] ApplicationNames
        {
            get { return new[] {StringTable.Get(458367329)}; }
        }

        public override string DisplayName
        {
            get { return StringTable.Get(458367329); }
        }

        public override bool IsFolderDetectable
        {
            get { return true; }
        }

        public override Image Icon
        {
            get { return ProviderImages.SkyDrive(); }
        }

        public override string Website
        {
            get { return StringTable.Get(458367306); }
        }

        protected override string DefaultFolderName
        {
            get { return StringTable.Get(458367273); }
        }

        protected override string DetectFolder()
        {
            // A missing key throws here and GetFolder returns null; a value of another type
            // becomes null through as.
            return Registry.CurrentUser.OpenSubKey(StringTable.Get(458367256)).GetValue(StringTable.Get(458367226)) as string;
        }
    }
}
