namespace Rentevia.Desktop.IO
{
    /// <summary>
    /// Defines the on demand states of a file or folder
    /// </summary>
    public enum OnDemandState
    {
        /// <summary>
        /// Zero is the default for an unset field and means no valid state.
        /// </summary>
        Invalid = 0,
        Local = 1,
        Online = 2,
        OnlineCached = 3,
        Mixed = 4
    }
}
