/*
 * States of a conversion item, numbered 0 (Queued) through 4 (Aborted) by default.
 */
namespace Rentevia.Core.IImporter
{
    public enum ConversionStatus
    {
        Queued,
        Running,
        Skipped,
        Success,
        Aborted
    }
}
