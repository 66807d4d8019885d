/*
 * Callback info pairing the user context pointer with a file name fixed at construction.
 */
using System;

namespace Rentevia.FileSystem
{
    public class CBFileInfo : CBInfo
    {
        public CBFileInfo(string fileName, IntPtr context) : base(context)
        {
            _fileName = fileName;
        }

        private readonly string _fileName;
        public string FileName => _fileName;
    }
}
