namespace Rentevia.Core.ISessions
{
    /// <summary>
    /// A signed-in session of the older session service (013's Session), handed to the importer
    /// and the message window; they keep it and call nothing on it.
    /// </summary>
    public interface ISession
    {
    }
}
