/*
 * Hands out key material from the end of one file, shrinking the file by each block it returns so
 * that no block is given out twice. Default lazily creates one shared instance for
 * Settings.CustomKeysPath. The file is opened on the first read with exclusive access and stays
 * open afterwards. Every failure, including running out of bytes, surfaces as FileReadException.
 */
using System;
using System.IO;
using Rentevia.Core;
using Rentevia.Core.Exceptions;

namespace Rentevia.Encryption
{
    public class CustomKeyReader
    {
        private readonly string docuemntPath;
        private FileStream fileStream;

        private static CustomKeyReader instance;

        private CustomKeyReader(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(path);
            }

            this.docuemntPath = path;
        }

        public static CustomKeyReader Default
        {
            get
            {
                return instance ?? (instance = new CustomKeyReader(Settings.CustomKeysPath));
            }
        }

        public byte[] GetNextBytes(int bytesToRead)
        {
            try
            {
                if (this.fileStream == null)
                {
                    this.fileStream = Alphaleonis.Win32.Filesystem.File.Open(this.docuemntPath, Alphaleonis.Win32.Filesystem.FileMode.Open, Alphaleonis.Win32.Filesystem.FileAccess.ReadWrite, Alphaleonis.Win32.Filesystem.FileShare.None);
                }

                // This is integer division: with 100 bytes left and 32 requested the result is 3,
                // while with 20 bytes left it is 0, so the exception below is thrown and then
                // wrapped by the catch.
                var availableCalls = this.fileStream.Length / bytesToRead;

                if (availableCalls < 1)
                {
                    throw new NoKeyRemainingException();
                }

                //Moves fileStream to last block
                this.fileStream.Seek(this.fileStream.Length - bytesToRead, SeekOrigin.Begin);

                var bytes = new byte[bytesToRead];
                this.fileStream.Read(bytes, 0, bytesToRead);

                // Truncating after the read removes the returned block, so the next call takes the
                // block before it.
                this.fileStream.SetLength(this.fileStream.Length - bytesToRead);

                return bytes;
            }
            catch (Exception ex)
            {
                throw new FileReadException(ex);
            }
        }
    }
}
