/*
 * Hands out the alternate data streams of one file, one per call. The enumerator is created once,
 * in the constructor. GetNextAlternateDataStreamInfo advances it and returns false with info null
 * at the end, and Dispose releases it.
 */
using System.Collections.Generic;
using Fenvivia.Common.IO;

namespace Rentevia.FileSystem
{
    public class AlternateDataStreamContext : CbfsContext
    {
        public IEnumerator<AlternateDataStreamInfo> Enumerator;

        public AlternateDataStreamContext(string path)
        {
            Enumerator = File.GetAlternateDataStreamInfos(path).GetEnumerator();
        }

        public bool GetNextAlternateDataStreamInfo(out AlternateDataStreamInfo info)
        {
            info = null;

            if (Enumerator != null && Enumerator.MoveNext())
            {
                info = Enumerator.Current;
                return true;
            }

            return false;
        }

        public void Dispose()
        {
            // Does nothing when the enumerator is null.
            if (Enumerator != null)
            {
                Enumerator.Dispose();
            }
        }
    }
}
