/*
 * A plain holder for a stream's full path, stream name and size in bytes. Each property reads and
 * writes its backing field directly with no checks, so any value, including a null name or a
 * negative size, is kept as given.
 */
namespace Fenvivia.Common.IO
{
    public class AlternateDataStreamInfo
    {
        private string _fullPath;
        private string _streamName;
        private long _streamSize;

        public string FullPath { get
            {
                return _fullPath;
            }
            set
            {
                _fullPath = value;
            }
        }

        public string StreamName { get
            {
                return _streamName;
            }
            set
            {
                _streamName = value;
            }
        }

        public long StreamSize { get
            {
                return _streamSize;
            }
            set
            {
                _streamSize = value;
            }
        }
    }
}
