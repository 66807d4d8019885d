namespace Rentevia.Desktop.Exceptions
{
    /// <summary>
    /// The online-only file was downloaded while the request waited; the request is answered as
    /// failed and the application opens the file again. Not a failure to report.
    /// </summary>
    public class OnDemandDownloadedException : OnDemandException
    {
        public OnDemandDownloadedException(string message) : base(message)
        {
        }
    }
}
