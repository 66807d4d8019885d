/*
 * Creates a uniquely named subdirectory under a base path when constructed and deletes it
 * recursively from the finalizer. Dispose does no cleanup, so the directory is removed only when
 * the garbage collector finalizes the object.
 */
using System;
using System.IO;

namespace Fenvivia.Common.IO
{
    public class TempDirectory : IDisposable
    {
        private readonly string _fullPath;

        public TempDirectory()
            : this(Directory.GetSpecialDirectory(SpecialFolder.RenteviaTemp))
        {
        }

        public TempDirectory(string basePath)
        {
            // A fresh GUID name keeps instances that share one base path from colliding.
            var directoryName = Guid.NewGuid().ToString();

            _fullPath = Path.Combine(basePath, directoryName);
            Directory.Create(FullPath);
        }

        public string FullPath
        {
            get { return _fullPath; }
        }

        public void Dispose()
        {
        }

        ~TempDirectory()
        {
            DeleteDirectory();
        }

        private void DeleteDirectory()
        {
            // Errors are swallowed because an exception escaping a finalizer would end the
            // process.
            try
            {
                Directory.DeleteIfExists(FullPath, true, true);
            }
            catch (Exception)
            {
            }
        }
    }
}
