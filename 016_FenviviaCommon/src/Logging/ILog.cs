/*
 * Declares log-path lookup, opening a log stream, collecting and compressing logs, and starting
 * and stopping steps recording.
 */
using System.IO;

namespace Fenvivia.Common.Logging
{
    public interface ILog
    {
        string GetLogPath(string filename);

        Stream OpenFileStream(string path);

        void CollectAndCompressLogs();

        void StartStepsRecording();

        void StopStepsRecording();
    }
}
