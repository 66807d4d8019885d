/*
 * Kinds of log file entries, with FileOperationInfo placed after the severity levels.
 */
namespace Fenvivia.Common.Logging
{
    public enum LogFileEntryTpye
    {
        /// <summary>
        /// Numbering starts at zero, so the values run 0 through 5 in declaration order.
        /// </summary>
        Verbose = 0,
        Info,
        Warn,
        Error,
        Fatal,
        FileOperationInfo
    }
}
