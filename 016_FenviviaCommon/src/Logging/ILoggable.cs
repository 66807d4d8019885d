namespace Fenvivia.Common.Logging
{
    /// <summary>
    /// Marks classes that write to a log of their own.
    /// </summary>
    public interface ILoggable
    {
    }
}
