/*
 * Holds the state for walking the alternate data streams of one file. The constructor starts an
 * enumeration over the path's streams, GetNextAlternateDataStreamInfo hands them out one at a
 * time, and Dispose releases the enumerator when the caller is done.
 */
using Fenvivia.Common.IO;
using System.Collections.Generic;

namespace Rentevia.FileSystem
{
    public class AlternateDataStreamContext : CbfsContext
    {

        #region Properties

        public IEnumerator<AlternateDataStreamInfo> Enumerator;

        #endregion

        #region Methods

        public AlternateDataStreamContext(string path) : base()
        {
            this.Enumerator = File.GetAlternateDataStreamInfos(path).GetEnumerator();
        }


        public bool GetNextAlternateDataStreamInfo(out AlternateDataStreamInfo info)
        {
            // Set before the check so that info is null on every false return, including after the
            // last stream.
            info = null;

            if (this.Enumerator != null && this.Enumerator.MoveNext())
            {
                info = this.Enumerator.Current;
                return true;
            }

            return false;
        }


        public void Dispose()
        {
            if (this.Enumerator != null) this.Enumerator.Dispose();
        }

        #endregion

    }
}
