/*
 * Describes one cloud storage client: its names, icon and website come from the string table and
 * image resources, and a single current-user registry key decides both whether it is installed
 * and, through one of its values, where its folder is.
 */
#region Usings

using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

#endregion

namespace RenteVia.CloudStorageProvider
{
    class Box : ICloudStorageProvider
    {
        public override string[] ApplicationNames
        {
            get { return new[] { StringTable.Get(458367760), StringTable.Get(458367736) }; }
        }

        public override string DisplayName
        {
            get { return StringTable.Get(458367712); }
        }

        public override bool IsFolderDetectable
        {
            get { return true; }
        }

        public override Image Icon
        {
            get { return ProviderImages.Box(); }
        }

        public override string Website
        {
            get { return StringTable.Get(458367710); }
        }

        public override bool IsApplictionInstalled()
        {
            Registry.CurrentUser.OpenSubKey(StringTable.Get(458367687));
            return Registry.CurrentUser.OpenSubKey(StringTable.Get(458367687)) != null;
        }

        protected override string DefaultFolderName
        {
            get { return StringTable.Get(458367617); }
        }

        protected override string DetectFolder()
        {
            // If the key is missing this line throws; the base GetFolder catches that, logs it and
            // returns null.
            return Registry.CurrentUser.OpenSubKey(StringTable.Get(458367687)).GetValue(StringTable.Get(458367604)) as string;        
        }
    }
}
