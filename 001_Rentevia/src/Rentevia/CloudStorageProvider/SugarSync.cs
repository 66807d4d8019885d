/*
 * Provider whose folder is read from a current-user registry value, like the other registry-based
 * providers, with two accepted application names and no default folder name.
 */
#region Usings

using Alphaleonis.Win32.Filesystem;
using System.Drawing;
using System.Resources;
using Microsoft.Win32;

#endregion

namespace RenteVia.CloudStorageProvider
{
    class SugarSync : ICloudStorageProvider
    {
        public override string[] ApplicationNames
        {
            // Either name matching a registry entry counts as installed; DisplayName uses the
            // second.
            get { return new[] { StringTable.Get(458367211), StringTable.Get(458367187) }; }
        }

        public override string DisplayName
        {
            get { return StringTable.Get(458367187); }
        }

        public override bool IsFolderDetectable
        {
            get { return true; }
        }

        public override Image Icon
        {
            get { return ProviderImages.SugarSync(); }
        }

        public override string Website
        {
            get { return StringTable.Get(458367171); }
        }

        protected override string DefaultFolderName
        {
            get { return string.Empty; }
        }

        protected override string DetectFolder()
        {
            // A missing key throws here, which GetFolder logs before returning null.
            return Registry.CurrentUser.OpenSubKey(StringTable.Get(458367140)).GetValue(StringTable.Get(458367103)) as string;
        }
    }
}
