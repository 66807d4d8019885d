/*
 * Provider entry with no detection: IsFolderDetectable is false and DetectFolder returns a fixed
 * string-table path, which the base GetFolder passes on only if that directory exists, otherwise
 * returning an empty string.
 */
using System;
using System.Drawing;
using Alphaleonis.Win32.Filesystem;
using System.Resources;

namespace RenteVia.CloudStorageProvider
{
    class GenericCloudStorageProvider : ICloudStorageProvider
    {
        public override string[] ApplicationNames
        {
            get { return new[] { StringTable.Get(458367513) }; }
        }

        public override string DisplayName
        {
            get { return StringTable.Get(458367511); }
        }

        public override bool IsFolderDetectable
        {
            get { return false; }
        }

        public override Image Icon
        {
            get { throw new NotImplementedException(); }
        }

        protected override string DefaultFolderName
        {
            get { return StringTable.Get(458367479); }
        }

        protected override string DetectFolder()
        {
            // The same value comes back on every call; nothing is read from the system.
            return StringTable.Get(458367459);
        }

        public override string Website
        {
            get { throw new NotImplementedException(); }
        }
    }
}
